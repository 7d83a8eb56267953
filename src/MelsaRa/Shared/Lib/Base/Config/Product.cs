namespace MelsaRa.Shared.Lib.Base.Config
{
    public static class Product
    {
        /// <summary>
        /// The version of the running program.
        /// </summary>
        public static System.Version Version
        {
            get { return typeof(Product).Assembly.GetName().Version; }
        }
    }
}
