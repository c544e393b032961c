// Stand-in for TheNextFlow's MobileNativePopups plug-in (the phone's native alert dialog; no
// package serves it): records and prints each dialog asked for, and answers it at once with the
// button whose label the host chose in PressedButton (none pressed while it names no button).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TheNextFlow.UnityPlugins
{
    public static class MobileNativePopups
    {
        public static readonly List<string> Dialogs = new List<string>();
        public static string PressedButton;

        public static void OpenAlertDialog(string title, string message, string accept, string cancel, Action onAccept, Action onCancel)
        {
            Open(title, message, accept + "/" + cancel);
            if (PressedButton == accept)
                onAccept();
            else if (PressedButton == cancel)
                onCancel();
        }

        public static void OpenAlertDialog(string title, string message, string cancel, Action onCancel)
        {
            Open(title, message, cancel);
            if (PressedButton == cancel)
                onCancel();
        }

        static void Open(string title, string message, string buttons)
        {
            string dialog = title + ": " + message + " [" + buttons + "]";
            Dialogs.Add(dialog);
            Debug.Log("Native dialog: " + dialog);
        }
    }
}
