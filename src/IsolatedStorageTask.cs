/*
 * Saves the shared AppPageData list to an XML file in the application's isolated storage and loads
 * it back. WriteToStore rewrites the whole file as one PageControl element per entry, with page
 * name, control name and value as attributes under a root element. ReadFromStore feeds each of
 * those elements back through AddControlValue, so loaded entries replace in-memory ones with the
 * same key and other entries stay. Both methods catch and discard every exception.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Xml;
using System.Text;


namespace MortgageCalculatorPro
{
    static class IsolatedStorageTask
    {
        // Copy data from Storage file to colleciton
        public static void ReadFromStore()
        {
            try
            {
                // FileMode.Open throws when the file does not exist yet; the empty catch then ends
                // the load with the list unchanged.
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                using (IsolatedStorageFileStream iStream = new IsolatedStorageFileStream("MortgageCalculatorPro.xml", FileMode.Open, store))
                using (XmlReader reader = XmlReader.Create(iStream))
                {
                    while (reader.Read())
                    {

                        // Only elements named PageControl are taken; the root element and the
                        // leading comment are skipped.
                        if (reader.HasAttributes && reader.Name.Equals("PageControl"))
                        {
                            string pagename = reader.GetAttribute("PageName");
                            string controlname = reader.GetAttribute("ControlName");
                            string controlvalue = reader.GetAttribute("ControlValue");

                            AppPageData.AddControlValue(pagename, controlname, controlvalue);
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        // Copy content of data collection to Storage file
        public static void WriteToStore()
        {
            try
            {
                // FileMode.Create truncates any existing file, so each save writes the full list
                // rather than appending to it.
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                using (IsolatedStorageFileStream iStream = new IsolatedStorageFileStream("MortgageCalculatorPro.xml", FileMode.Create, store))
                {
                    XmlWriterSettings xmlSettings = new XmlWriterSettings();
                    xmlSettings.Indent = true;
                    // Encoding.Unicode writes the file as UTF-16.
                    xmlSettings.Encoding = Encoding.Unicode;
                    xmlSettings.ConformanceLevel = ConformanceLevel.Auto;
                    using (XmlWriter xmlStream = XmlWriter.Create(iStream, xmlSettings))
                    {
                        xmlStream.WriteComment("Mortgage Calculator Pro App for Windows 7 phone");
                        xmlStream.WriteStartElement("root"); // start element <root>

                        // start foreach pc in AppPageData collection
                        AppPageData.controlList.ForEach(pc =>
                        {
                            xmlStream.WriteStartElement("PageControl");
                            xmlStream.WriteAttributeString("PageName", pc.PageName.ToString());
                            xmlStream.WriteAttributeString("ControlName", pc.ControlName.ToString());
                            xmlStream.WriteAttributeString("ControlValue", pc.ControlValue.ToString());
                            xmlStream.WriteEndElement();

                        });

                        xmlStream.WriteEndElement(); // ends element </root>
                        // Flush pushes buffered output into the stream before the stream is
                        // disposed.
                        xmlStream.Flush();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
