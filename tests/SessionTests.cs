using System.IO;
using LibApp;
using LibInterface;
using Xunit;

namespace AddInKit.Tests
{
    public class SessionTests
    {
        [Fact]
        public void CSAppPrintsTheVersionsAndTheSetChosenAtThePrompt()
        {
            // "Specimen2" is typed at the application's prompt, so it is the set the add-in run
            // below reports.
            using (var application = new StandInApplication("Specimen2"))
            {
                // Run hands the port to the add-in through an environment variable and waits for
                // it to exit.
                string printed = application.Run("CSApp.exe");

                // Both interface versions printed must equal the version of the interface assembly
                // these tests were built against.
                string version = typeof(IDataset).Assembly.GetName().Version.ToString();
                Assert.Contains("Interface version Session: " + version, printed);
                Assert.Contains("Interface version App: " + version, printed);
                // The lines must be separated by a bare "\n", so carriage-return line endings
                // would fail this check.
                Assert.Contains(" - Name: Specimen2\n - Datapoints: 3\n - Timesteps: 2", printed);
            }
        }

        [Fact]
        public void TheSessionAnswersFromTheApplication()
        {
            using (var application = new StandInApplication())
            {
                var session = new SollaVexDataSession(application.Port.ToString());

                Assert.Equal(application.DataFolder, session.GetWorkingDir());
                // Sets are listed as paths relative to the working folder, joined by ";".
                Assert.Equal("Specimen1/step0.csv;Specimen1/step1.csv;Specimen2/step0.csv", session.GetAccessibleDatasets());
                Assert.Equal(2, session.TreeDatasetCount());
            }
        }

        [Fact]
        public void EachWayOfOpeningASetGivesThatSet()
        {
            using (var application = new StandInApplication())
            {
                var session = new SollaVexDataSession(application.Port.ToString());
                var byName = new SollaVexData(session, "Specimen2");
                var byIndex = new SollaVexData(session, 1);
                // A session obtained from the published interface, not from a name, opens
                // Specimen1.
                var published = new SollaVexData(RemotableClient.GetSessionInterface(application.Port));
#pragma warning disable CS0618
                var bySessionID = new SollaVexData(application.Port.ToString());
#pragma warning restore CS0618
                // The derived set keeps the 3 points and 2 steps of byName, but it has no
                // variables.
                var empty = new SollaVexData(byName, "Empty", false, false);

                Assert.Equal(new object[] { "Specimen2", 3, 2, 7, 0, 2 }, new object[] { byName.DatasetName, byName.NumberOfDataPoints, byName.NumberOfTimeSteps, byName.NumberOfVariables, byName.NumberOfConstantVariables, byName.NumberOfProcessVariables });
                Assert.Equal("Specimen2", byIndex.DatasetName);
                Assert.Equal("Specimen1", published.DatasetName);
                Assert.Equal(4, bySessionID.NumberOfDataPoints);
                Assert.Equal(new object[] { "Empty", 3, 2, 0, 0 }, new object[] { empty.DatasetName, empty.NumberOfDataPoints, empty.NumberOfTimeSteps, empty.NumberOfVariables, empty.NumberOfProcessVariables });
            }
        }

        [Fact]
        public void AnUnknownSetEndsInASollaVexExceptionNamingIt()
        {
            using (var application = new StandInApplication())
            {
                var session = new SollaVexDataSession(application.Port.ToString());

                // Only part of the message is checked: it must name the requested set.
                Assert.Contains("Specimen9", Assert.Throws<SollaVexException>(() => new SollaVexData(session, "Specimen9")).Message);
            }
        }

        [Fact]
        public void ASelectionOfFilesOrOfAFolderOpensAsOneSetWithAStepAFile()
        {
            using (var application = new StandInApplication())
            {
                var session = new SollaVexDataSession(application.Port.ToString());
                string specimen = Path.Combine(application.DataFolder, "Specimen1");
                var files = new SollaVexDataSelection("Picked");
                // The files are added with step2 before step0, yet the set still has 2 steps, one
                // for each file.
                files.AddDataFile(Path.Combine(specimen, "step2.csv"));
                files.AddDataFile(Path.Combine(specimen, "step0.csv"));
                var folder = new SollaVexDataSelection("Whole");
                folder.AddFolder(specimen);

                var picked = new SollaVexData(session, files);
                var whole = new SollaVexData(session, folder);

                Assert.Equal(new object[] { "Picked", 4, 2 }, new object[] { picked.DatasetName, picked.NumberOfDataPoints, picked.NumberOfTimeSteps });
                // The folder's selection comes back sorted by file name, giving three files and 3
                // steps below.
                Assert.Equal(new[] { "step0.csv", "step1.csv", "step2.csv" }, System.Array.ConvertAll(folder.GetSelection(), Path.GetFileName));
                Assert.Equal(new object[] { "Whole", 4, 3 }, new object[] { whole.DatasetName, whole.NumberOfDataPoints, whole.NumberOfTimeSteps });
            }
        }

        [Fact]
        public void TheArgumentsAskedComeBackInOrderAndAsDoubles()
        {
            // "7.5" answers the first argument asked and "steel" the second.
            using (var application = new StandInApplication("7.5", "steel"))
            {
                var arguments = new SollaVexArguments(new SollaVexDataSession(application.Port.ToString()));
                arguments.AddArgument("Thickness", "Plate thickness in mm");
                arguments.AddArgument("Material", "Name of the material");

                arguments.UI_AskArguments("Plate properties");

                Assert.Equal("steel", arguments.GetArgument(1));
                // The typed text "7.5" comes back as the double 7.5.
                Assert.Equal(7.5, arguments.GetArgument_AsDouble(0));
            }
        }
    }
}
