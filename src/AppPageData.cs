/*
 * Keeps an in-memory list of control values keyed by page name and control name, compared
 * case-insensitively, with at most one entry per key. IsolatedStorageTask loads this list from
 * storage and saves it back.
 */
using System;
using System.Collections.Generic;

namespace MortgageCalculatorPro
{
    public class PageControl
    {
        public string PageName
        {
            get;
            set;
        }

        public string ControlName
        {
            get;
            set;
        }

        public string ControlValue
        {
            get;
            set;
        }
    }

    public static class AppPageData
    {
        public static List<PageControl> controlList = new List<PageControl>(5);

        public static void AddControlValue(string pagename, string controlname, string controlvalue)
        {
            // Remove duplicate entry
            new List<PageControl>(controlList).ForEach(pc =>
            {
                // The loop walks a copy so that matches can be removed from controlList itself;
                // removing items from the list that ForEach is walking would throw. Keys are
                // compared after ToUpper, so "Main" and "MAIN" replace each other.
                if (pc.PageName.ToUpper().Equals(pagename.ToUpper()) &&
                    pc.ControlName.ToUpper().Equals(controlname.ToUpper()))
                {
                    controlList.Remove(pc);
                }
            });

            // Add new entry
            controlList.Add(new PageControl()
            {
                PageName = pagename,
                ControlName = controlname,
                ControlValue = controlvalue
            });
        }

        public static string GetValue(string pagename, string controlname)
        {
            // This is returned unchanged when no entry matches the key.
            string returnvalue = "Error";

            controlList.ForEach(pc =>
            {
                if (pc.PageName.ToUpper().Equals(pagename.ToUpper()) &&
                    pc.ControlName.ToUpper().Equals(controlname.ToUpper()))
                {
                    returnvalue = pc.ControlValue;
                }
            });
            return returnvalue;
        }
    }
}
