/*
 * Shows a MessageBoxExDialog modally, set up like a standard message box, and returns its result.
 */
using System.Windows;

namespace MelsaRa.ShutUp10.WinApp
{
	public static class MessageBoxEx
	{
		public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
		{
			var dlg = new MessageBoxExDialog()
			{
				MessageBoxText = messageBoxText,
				Caption = caption,
				Button = button,
				MessageBoxIcon = icon
			};

			// A null DialogResult yields None instead of the dialog's MsgBoxResult.
			dlg.ShowDialog(); if (dlg.DialogResult != null) return dlg.MsgBoxResult;
			return MessageBoxResult.None;
		}
	}
}
