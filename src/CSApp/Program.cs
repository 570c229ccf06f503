using System;
using System.Linq;

namespace CSApp
{
    class Program
    {
        /// <summary>
        /// Opens a data session.
        /// Prompts to select the dataset in the UI
        /// and prints its basic properties.
        /// </summary>
        static void Main(string[] args)
        {
            // Both version queries and the dataset selection go through this session, so it must
            // exist first.
            LibApp.SollaVexDataSession S = new LibApp.SollaVexDataSession("8000");

            //Show the interface version.
            Console.WriteLine("Interface version Session: " + S.GetSessionInterfaceVersion());
            Console.WriteLine("Interface version App: " + S.GetAppInterfaceVersion());
            Console.WriteLine("-----------------------------------------------------");

            //Select the dataset via UI.
            string DatasetToRead = S.UI_SelectDataset("Please select a set from the tree");

            //Access dataset.
            LibApp.SollaVexData D = new LibApp.SollaVexData(S, DatasetToRead);

            //Get simple values from it.
            Console.WriteLine("Data: ");
            // String concatenation prints a null name as empty text rather than failing.
            Console.WriteLine(" - Name: " + D.DatasetName);
            Console.WriteLine(" - Datapoints: " + D.NumberOfDataPoints);
            Console.WriteLine(" - Timesteps: " + D.NumberOfTimeSteps);

            Console.WriteLine("-----------------------------------------------------");
            Console.WriteLine("Hit key to exit");
            // Keeps the console window open until a key is pressed. When standard input is
            // redirected, this call throws instead of waiting.
            Console.ReadKey();
        }
    }
}
