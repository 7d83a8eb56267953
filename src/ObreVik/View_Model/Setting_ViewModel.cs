using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using MicroMVVM;
using ObreVik.Logic;
using static ObreVik.SystemInfo;

namespace ObreVik.View_Model
{
 	/// <summary>
 	/// Wraps one Setting for the grid. Search highlighting, bold state and the admin icons live
 	/// here; everything else passes straight through to the model.
 	/// </summary>
 	public class Setting_ViewModel : ObservableObject
	{	//View Model fuer einen Setting.

	    //die tatsächliche Einstellung (das Model)
		private Setting Setting;

	    private string _FontWeight = "Normal";

        //Begriff, nach dem gesucht wird
	    public string SearchText { get; set; }

		public Setting_ViewModel() //Konstruktor ohne Parameter
		{
            //Dummy, da der Konstruktor mit Parameter mit Setting-Objekt bearbeitet wird.
            //Der Konstruktor ohne Parameter wird nur gebraucht, damit Id z.B. im DataGridTemplate auf eine String-Konstante gebunden werden kann.

			Init(new Logic.Setting(WindowsVersion.Undefined, WindowsVersion.Undefined)); 
		}

		public Setting_ViewModel(Setting setting) //spezifischer Konstruktor mit Setting-Objekt als Parameter
        {
            Init(setting);
		}

        private void Init(Setting setting)
        {
            Setting = setting;
            SearchText = "";   
        }

		public string Name  //Name der Einstellung
		{
		    get
		    {
				// Highlighting runs only for a non-empty SearchText, because HighlightText needs a
				// non-empty search term.
				if (SearchText.Length > 0)
				{
                    string result = HighlightText(Setting.Name, SearchText);
		             
                    // The hint is appended whenever the description also contains the term, so the
                    // user knows to look there as well.
                    if (Setting.Description.ToLower().IndexOf(SearchText) >= 0)
                        result += Properties.Resources.Search_SeeDescription;

                    return result;

				}

			    return Setting.Name;
		    }
		    set
		    {
				Setting.Name = value;
            }
		}

		public string Description  //Beschreibung der Einstellung
		{
		    get
		    {
				if (SearchText.Length > 0)
					return HighlightText(Setting.Description, SearchText);
			    
                return Setting.Description;
		    }
		    set
		    {
				Setting.Description = value;
            }
		}

		public bool? Enabled //aktiviert ?
		{
		    get
		    {
		        // Null means this user cannot write the setting. IsChecked and UACIconVisibility
		        // rest on the same HasWriteAccess test.
		        if (!Setting.HasWriteAccess)
                    return null;

		        return Setting.Enabled;

            }
		    set
		    {				
				// Without write access, or when the value is unchanged, the write is dropped and
				// no change event is raised.
				if (Setting.HasWriteAccess && Setting.Enabled != value)
				{
					Setting.SetEnabled((bool)value);
                    FontWeight = Setting.Changed || Setting.ChangedComparedToLastStart ? "Bold" : "Normal";
                    RaisePropertyChanged("Enabled");
                    RaisePropertyChanged("IsChecked");
				}
		    }
		}

        public bool IsChecked
        {
            get
            {
                // The null (no write access) state shows as unchecked.
                return Enabled == true;
            }
            set
            {
                if (value != Enabled)
                {
                    Enabled = value;
                    RaisePropertyChanged("IsChecked");
                }
            }
        }

        public bool ChangedComparedToLastStart
        {
            get
            {
                return Setting.ChangedComparedToLastStart;
            }
            set
            {
                //If a settings file is read in while the program is running or a setting is reset to the factory default,
                //the value will possibly change from true to false, so this property is needed to be able to remember
                //changed settings even if MIREVIK.ini has been read in after MIREVIK has been started.

                if (value != Setting.ChangedComparedToLastStart)
                {
                    Setting.ChangedComparedToLastStart = value;
                    // Bold while either flag is set. The Changed setter uses the same rule, so the
                    // result does not depend on which flag changes last.
                    FontWeight = Setting.Changed || Setting.ChangedComparedToLastStart ? "Bold" : "Normal";
                }
            }
        }

        public bool Changed  //wurde die Einstellung zwischenzeitlich geändert ?
        {
            get
            {
	            return Setting.Changed;
            }
            set
            {
                if (value != Setting.Changed)
                {
                    Setting.Changed = value;
                    FontWeight = Setting.Changed || Setting.ChangedComparedToLastStart ? "Bold" : "Normal";
                }
            }
        }

        public bool SystemMustBeRebooted
        {
            get
            {
                return Setting.SystemMustBeRebooted;
            }
        }

        public RecommendationType Recommendation
        {
            get
            {
                return Setting.Recommendation;
            }
        }

        public string ID  //Die ID ist nötig, weil der Name einer Einstellung sich bei Sprachwechsel ändert. Die ID bleibt dagegen immer gleich.
        {
            get
            {
	            return Setting.ID;
            }
        }

        public string MinimumOOSU10Version
        {
            get
            {
	            return Setting.MinimumOOSU10Version;
            }
        }

        public WindowsVersion MinimumWindowsVersion   //ab welcher Windows-Version die Einstellung verwendet werden kann
        {
            get
            {
	            return Setting.MinimumWindowsVersion;
            }
        }

        public WindowsVersion MaximumWindowsVersion   //bis zu welcher Windows-Version die Einstellung verwendet werden kann
        {
            get
            {
	            return Setting.MaximumWindowsVersion;
            }
        }

        public bool IsUserDependent  //Einstellung gilt für alle Nutzer oder muss pro Nutzer angewendet werden ?  
        {
            get
            {
	            return Setting.IsUserDependent;
            }
        }

        public bool HasWriteAccess
        {
            get
            {
                return Setting.HasWriteAccess;
            }
        }

        public void ResetToFactory()
        {
            Setting.ResetToFactory();
        }

        public string FontWeight  //für Darstellung im DataGrid: Schrift normal darstellen, wenn Einstellung nicht verändert wurde, ansonsten fett
        {
		    get
		    {
                return _FontWeight;
            }
		    set
		    {
                if (value != _FontWeight)
                {
				    _FontWeight = value;
				    RaisePropertyChanged("FontWeight");
                }
            }
        }

        public bool UACIconVisibility
        {
            get
            {
                //wenn Einstellung vom Nutzer nicht verändert werden kann, Symbol anzeigen.
                return !Setting.HasWriteAccess;
            }
        }

	    public bool UACIsNormalUser
	    {
	        get
	        {
                //wenn Nutzer nicht administratoren ist, Symbol anzeigen
                return !Helpers.IsAdministrator;
	        }
	    }

	    public ImageSource UACIcon
	    {
	        get
	        {
	            return StockIcons.GetUACShieldImage().Source;
            }
	    }

        public string Category
        {
            get
            {
                return Setting.Category;
            }
        }

        public bool IsSettingActive
        {
            get
            {
                return Setting.IsSettingActive;
            }
        }

        /// <summary>
        /// Matching uses the lowercased text, but the pieces are cut from the original, so the
        /// casing is kept. "Allow Camera" with "cam" gives "Allow &lt;hl&gt;Cam&lt;/hl&gt;era".
        /// search must be non-empty: IndexOf("") returns 0 on every pass and text never shrinks.
        /// </summary>
        private string HighlightText(string text, string search)
        {
            //auffällige Darstellung des Suchbegriffs im text

            string result = "";
            int i = 0;
            
            while ((i = text.ToLower().IndexOf(search)) != -1) 
            {
                result += text.Substring(0, i);
                result += "<hl>";
                result += text.Substring(i, search.Length);
                result += "</hl>";

                // Searching resumes after the hit, so matches never overlap: "aaa" with "aa" gives
                // "<hl>aa</hl>a".
                text = text.Substring(i + search.Length);
                
            }

            result += text;

            return result;
        }


    }
}
