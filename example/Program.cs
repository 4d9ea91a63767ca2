// The example host: starts the app as the phone would, then takes the user's commands from standard input, one a line.
using System;
using System.Globalization;
using MortgageCalculatorPro;
using PhoneHost;

new App();
Hands.Launch("/MainPage.xaml");
string line;
// The loop ends once Hands reports the app closed or standard input runs out, when ReadLine gives
// null.
while (!Hands.Closed && (line = Console.ReadLine()) != null)
{
    // Splitting into at most three pieces keeps the rest of the line as the third word, spaces
    // included, so "type Amount 200 000" passes "200 000". A blank line gives one empty word,
    // which the empty case ignores.
    string[] words = line.Trim().Split(' ', 3);
    try
    {
        switch (words[0])
        {
            case "tap": Hands.Tap(words[1]); break;
            case "type": Hands.Type(words[1], words.Length > 2 ? words[2] : ""); break;
            // Numbers and dates are parsed with the invariant culture, so they take a dot as
            // decimal separator on any machine.
            case "slide": Hands.Slide(words[1], double.Parse(words[2], CultureInfo.InvariantCulture)); break;
            case "pick": Hands.Pick(words[1], DateTime.Parse(words[2], CultureInfo.InvariantCulture)); break;
            case "back": Hands.Back(); break;
            case "wait": Hands.Wait(double.Parse(words[1], CultureInfo.InvariantCulture)); break;
            // Going away and coming back at once lets the pages show what they keep across
            // tombstoning.
            case "tombstone": Hands.SwitchAway(); Hands.ComeBack(); break;
            case "show": Console.Write(Hands.Show()); break;
            case "": break;
            default: Console.WriteLine("Commands: tap NAME, type NAME TEXT, slide NAME VALUE, pick NAME DATE, back, wait SECONDS, tombstone, show"); break;
        }
    }
    catch (Exception e) when (e is InvalidOperationException || e is IndexOutOfRangeException || e is FormatException)
    {
        // A missing argument, an unparsable number or date, or an InvalidOperationException prints
        // one line starting with "!" and the loop goes on; any other exception ends the program.
        Console.WriteLine("! " + e.Message);
    }
}
