using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Controls;
using MortgageCalculatorPro;
using PhoneHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MortgageCalculatorPro.Tests
{
    // Starts the app as the phone does, as a new process would find it, and reads what the screen and the store hold
    public abstract class Phone
    {
        /// <summary>
        /// Console output collects the quit prompt and the marketplace requests, so tests can check
        /// them.
        /// </summary>
        protected readonly StringWriter output = new StringWriter();

        /// <summary>
        /// The store file is deleted so that each test starts with no saved values.
        /// </summary>
        protected Phone()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                store.DeleteFile("MortgageCalculatorPro.xml");
            Console.SetOut(output);
            // Tests share the static page list, the console and the store, so they run one at a
            // time.
            Restart();
        }

        // A new process: what the app held in memory is gone, the store stays
        protected static void Restart()
        {
            // Static fields outlive a test, so the restart clears them as a new process would.
            AppPageData.controlList.Clear();
            AdHelper._adError = false;
            new App();
            Hands.Launch("/MainPage.xaml");
        }

        protected static void Answer(string line)
        {
            // The newline lets the prompt's ReadLine return the answer.
            Console.SetIn(new StringReader(line + "\n"));
        }

        protected static T Find<T>(string name)
        {
            return (T)Hands.Page.FindName(name);
        }

        protected static string Text(string name)
        {
            object element = Hands.Page.FindName(name);
            // Only text blocks and text boxes are read, and any other element throws.
            return element is TextBlock ? ((TextBlock)element).Text : ((TextBox)element).Text;
        }

        protected static string Store()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (StreamReader reader = new StreamReader(store.OpenFile("MortgageCalculatorPro.xml", FileMode.Open)))
                return reader.ReadToEnd();
        }
    }
}
