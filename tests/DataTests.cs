using System.IO;
using LibApp;
using LibInterface;
using Xunit;

namespace AddInKit.Tests
{
    public class DataTests
    {
        [Fact]
        public void CmatElasticityRunsOnceAProcessRowAndSendsThePlaneStresses()
        {
            using (var application = new StandInApplication())
            {
                application.Run("Cmat_Elasticity.exe");

                IDataset app = RemotableClient.GetSessionInterface(application.Port);
                IDataset sent = app.LoadTreeSet("Specimen1");
                Assert.Equal((int)OptimisationHandler.OptimisationStatus.LoopCompleted, app.GetIterativeStatus());
                // This is plane-stress Hooke's law. With E 70000 and nu 0.33, E/(1-nu²) is about
                // 78554.6 and E/(1+nu) about 52631.6. The shear term uses E/(1+nu), twice the
                // shear modulus, so exy is treated as the tensor shear strain. Results are
                // compared to 9 decimal places.
                double E = 70000, nu = 0.33;
                for (int time = 0; time < 3; time++)
                {
                    for (int point = 0; point < 4; point++)
                    {
                        // The strains are read at the fixed indices 4, 5 and 6, so the test
                        // assumes they are the fifth to seventh variables of Specimen1, while the
                        // stresses are looked up by tag. The loops cover 3 time steps of 4 points.
                        double exx = sent.GetValue(point, time, 4), eyy = sent.GetValue(point, time, 5), exy = sent.GetValue(point, time, 6);
                        Assert.Equal(E / (1 - nu * nu) * (exx + nu * eyy), sent.GetValue(point, time, sent.GetVariableIndex("sxx")), 9);
                        Assert.Equal(E / (1 - nu * nu) * (eyy + nu * exx), sent.GetValue(point, time, sent.GetVariableIndex("syy")), 9);
                        Assert.Equal(E / (1 + nu) * exy, sent.GetValue(point, time, sent.GetVariableIndex("sxy")), 9);
                    }
                }
            }
        }

        [Fact]
        public void ValuesSetSinglyByVectorAndByArrayAreReadBackWhereTheyWereSet()
        {
            using (var application = new StandInApplication())
            {
                var set = new SollaVexData(new SollaVexDataSession(application.Port.ToString()), "Specimen1");
                int u = set.GetVariableIndex("u"), v = set.GetVariableIndex("v"), exx = set.GetVariableIndex("exx");

                // The three writes touch different cells, so each can be checked without another
                // overwriting it.
                set.SetValue(2, 1, v, 1.5);
                set.SetVector(3, 2, u, 2.1, v, 2.2, exx, 2.3);
                // The array holds three values for each time step, in the order var1, var2, var3.
                // For time 1 the entries 3.11, 3.12 and 3.13 go to exx, u and v of point 1, as
                // checked below.
                set.SetVector_byArray(1, exx, u, v, new[] { 3.01, 3.02, 3.03, 3.11, 3.12, 3.13, 3.21, 3.22, 3.23 });

                // The last two cells were not written, so they must still hold the values from
                // Specimen1's data.
                Assert.Equal(new[] { 1.5, -0.053, 0.00041 }, new[] { set.GetValue(2, 1, v), set.GetValue(2, 2, v), set.GetValue(0, 1, exx) });
                Assert.Equal(new[] { 2.1, 2.2, 2.3 }, new[] { set.GetValue(3, 2, u), set.GetValue(3, 2, v), set.GetValue(3, 2, exx) });
                Assert.Equal(new[] { 3.11, 3.12, 3.13 }, new[] { set.GetValue(1, 1, exx), set.GetValue(1, 1, u), set.GetValue(1, 1, v) });
                Assert.Equal(new[] { 30, 10 }, new[] { set.GetImageCoordinateX(1), set.GetImageCoordinateY(1) });
            }
        }

        [Fact]
        public void ConstantAndProcessVariablesAreAddedSetAndRead()
        {
            using (var application = new StandInApplication())
            {
                var set = new SollaVexData(new SollaVexDataSession(application.Port.ToString()), "Specimen1");

                set.AddConstantVariable("Time", "time", "s");
                // The arguments are read as time 2 and constant index 0, the variable just added.
                // A constant variable holds one value for each time step.
                set.SetConstantValue(2, 0, 4.5);
                set.AddProcessVariable("Thickness", "t", "mm");
                set.SetProcessValue("t", "2.5");

                Assert.Equal(4.5, set.GetConstantValue(2, 0));
                Assert.Equal(new object[] { 1, "time", "Constant", true, true }, new object[] { set.NumberOfConstantVariables, set.GetConstantVariableTag(0), set.GetVariableType("time"), set.isConstantValuesVariable("time"), set.SetContainsTimeData });
                Assert.Equal(new object[] { "210000", "2.5", 3, "t", "Process", "mm" }, new object[] { set.GetProcessValue("Ec"), set.GetProcessValue("t"), set.NumberOfProcessVariables, set.GetProcessVariableTag(2), set.GetVariableType("t"), set.GetVariableUnit("t") });
                Assert.Equal("Variable", set.GetVariableType("exx"));
            }
        }

        [Fact]
        public void AnUnknownTagHasNoIndexDoesNotExistAndHasNoUnit()
        {
            using (var application = new StandInApplication())
            {
                var set = new SollaVexData(new SollaVexDataSession(application.Port.ToString()), "Specimen1");

                // An unknown tag gives -1 and false rather than an error, but asking for its unit
                // throws. Callers must therefore check VariableExists before looking up a unit or
                // description.
                Assert.Equal(-1, set.GetVariableIndex("nope"));
                Assert.False(set.VariableExists("nope"));
                Assert.Throws<SollaVexException>(() => set.GetVariableUnit("nope"));
            }
        }

        [Fact]
        public void ANewSetCopiesItsParentsConstantAndProcessVariablesOnlyWhenAsked()
        {
            using (var application = new StandInApplication())
            {
                var parent = new SollaVexData(new SollaVexDataSession(application.Port.ToString()), "Specimen1");
                parent.AddConstantVariable("Force", "force", "N");
                parent.SetConstantValue(1, 0, 120);

                var copied = new SollaVexData(parent, "Copied", true, true);
                var bare = new SollaVexData(parent, "Bare", false, false);

                // Expected: 0 point variables, the force constant holding 120 at time 1, and the 2
                // process variables of the data. With both flags false, neither kind is carried
                // over.
                Assert.Equal(new object[] { 0, 1, 120.0, 2 }, new object[] { copied.NumberOfVariables, copied.NumberOfConstantVariables, copied.GetConstantValue(1, 0), copied.NumberOfProcessVariables });
                Assert.Equal(new[] { 0, 0 }, new[] { bare.NumberOfConstantVariables, bare.NumberOfProcessVariables });
            }
        }

        [Fact]
        public void TheCmatSetAddsOnlyTheStressVariablesItLacks()
        {
            using (var application = new StandInApplication())
            {
                var session = new SollaVexDataSession(application.Port.ToString());
                var origin = new SollaVexData(session, "Specimen2");
                // sxx is added to the origin first, so the test can tell whether the destination
                // keeps an existing stress variable instead of adding a second one.
                origin.AddVariable("Stress X", "sxx", "MPa");

                SollaVexData destination = origin.GetDestinationDataSet_CMAT(session, "Specimen2");

                // 10 is Specimen2's seven columns (x_pic, y_pic, u, v, exx, eyy, exy), plus the
                // sxx added above, plus the missing syy and sxy. sxx keeps the description and
                // unit it was given here.
                Assert.Equal(10, destination.NumberOfVariables);
                Assert.Equal(new[] { "Stress X", "MPa", "Stress Component Y", "Stress Component XY" }, new[] { destination.GetVariableDescription("sxx"), destination.GetVariableUnit("sxx"), destination.GetVariableDescription("syy"), destination.GetVariableDescription("sxy") });
                Assert.True(destination.SetContainsStresses);
            }
        }

        [Fact]
        public void TheCompatibilityClassesAgreeWithGetValue()
        {
            using (var application = new StandInApplication())
            {
                var set = new SollaVexData(new SollaVexDataSession(application.Port.ToString()), "Specimen1");
                int eyy = set.GetVariableIndex("eyy");

                // Both compatibility classes must index variables the same way GetValue does, for
                // a single time step and for a whole time history.
                Assert.Equal(set.GetValue(2, 1, eyy), new DOTNetCompatibility(set).GetAllVariables(2, 1)[eyy]);
                Assert.Equal(set.GetValue(2, 1, eyy), new PythonCompatibility(set).GetAllVariables(2, 1)[eyy]);
                Assert.Equal(new[] { set.GetValue(3, 0, eyy), set.GetValue(3, 1, eyy), set.GetValue(3, 2, eyy) }, new DOTNetCompatibility(set).GetTimeHistory(3, eyy));
                Assert.Equal(new[] { set.GetValue(3, 0, eyy), set.GetValue(3, 1, eyy), set.GetValue(3, 2, eyy) }, new PythonCompatibility(set).GetTimeHistory(3, eyy));
            }
        }

        [Fact]
        public void SaveWritesTheSetAsCsvIntoTheWorkingFolder()
        {
            using (var application = new StandInApplication())
            {
                var set = new SollaVexData(new SollaVexDataSession(application.Port.ToString()), "Specimen2");

                set.Save();

                string[] lines = File.ReadAllLines(Path.Combine(application.DataFolder, "Specimen2.csv"));
                // Rows are written time step by time step, each listing every point. Specimen2's 2
                // time steps of 3 points give 6 rows plus the header, so lines[6] is time 1, point
                // 2.
                Assert.Equal(7, lines.Length);
                Assert.Equal("TimeIndex,PointID,x_pic,y_pic,u,v,exx,eyy,exy", lines[0]);
                Assert.Equal("1,2,10,30,0.062,-0.032,0.00082,-0.0002,0.0001", lines[6]);
            }
        }
    }
}
