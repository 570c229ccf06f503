using System;
using LibApp;

namespace Cmat_Elasticity
{
    /// <summary>
    /// Add-in entry point. It reads strain from a SollaVex dataset and computes plane-stress stress
    /// from the process values Ec and vc. It then writes sxx, syy and sxy to the destination set
    /// once per optimisation iteration.
    /// </summary>
    class Program
    {
        /// <summary>
        /// The do-while computes and sends one result before the first wait. It then repeats for as
        /// long as Optimisation_WaitForNextIteration returns true.
        /// </summary>
        static void Main(string[] args)
        {
            //Initialise session in the correct port i.e. 8080, 8081, 8082, 8083 etc
            SollaVexDataSession Session = new SollaVexDataSession("8000");

            //Allow choice of dataset
            string ModelRunID = Session.UI_SelectDataset("Please select a set from the tree");

            //Create object containing this dataset to be accessed
            SollaVexData DataFromSollaVex = new SollaVexData(Session, ModelRunID);

            //Create object containing destination dataset (i.e. being sent data back to SollaVex application)
            //This example is sending back to CMAT directly, so asking session where corresponding CMAT set is.
            SollaVexData DataToSollaVex = DataFromSollaVex.GetDestinationDataSet_CMAT(Session, ModelRunID);

            //Example of using function to get data values before Optimal loop
            //
            //Get spatial dimensions
            int iNumberOfPoints = DataFromSollaVex.NumberOfDataPoints;

            //Get time dimensions
            //Number of simulation_time_steps
            int iNumberOfTimeSteps = DataFromSollaVex.NumberOfTimeSteps;


            //Define Exx, Eyy, Exy
            //Do this outside the SollaVex read/write loop
            double[,] Exx = new double[iNumberOfTimeSteps, iNumberOfPoints];
            // All six arrays are laid out [time, point], but the dataset accessors take the point
            // first, so the two indices swap at every read and write.
            double[,] Eyy = new double[iNumberOfTimeSteps, iNumberOfPoints];
            double[,] Exy = new double[iNumberOfTimeSteps, iNumberOfPoints];
            double[,] Sxx = new double[iNumberOfTimeSteps, iNumberOfPoints];
            double[,] Syy = new double[iNumberOfTimeSteps, iNumberOfPoints];
            double[,] Sxy = new double[iNumberOfTimeSteps, iNumberOfPoints];

            // Strains are read once, before the loop, and reused in every iteration. Only Ec and
            // vc are fetched again, so strain changes made in SollaVex during the optimisation are
            // not seen. Sxx, Syy and Sxy are fully overwritten on each pass, so no values carry
            // over.
            GetStrainDataFromSollaVex(DataFromSollaVex, iNumberOfPoints, iNumberOfTimeSteps, Exx, Eyy, Exy);

            //Looping for iterative optimisation routine
            do
            {
                //Example of using function within a loop: get parameters Ec, vc
                //Model parameters from the SollaVex GUI
                double[] dParams = new double[2];
                dParams[0] = Convert.ToDouble(DataFromSollaVex.GetProcessValue("Ec"));
                dParams[1] = Convert.ToDouble(DataFromSollaVex.GetProcessValue("vc"));

                //Elasticity model: calculate stress
                ElasticityModel(DataToSollaVex, dParams, iNumberOfPoints, iNumberOfTimeSteps, Exx, Eyy, Exy, Sxx, Syy, Sxy);

                //Send stress back to SollaVex
                SendStressToSollaVex_BULK(DataToSollaVex, iNumberOfPoints, iNumberOfTimeSteps, Sxx, Syy, Sxy);

                //Write back set to SollaVex
                DataToSollaVex.SendToSollaVex();

                // WaitForNextIteration will return true once an optimisation is Initialised and waiting for new data
            } while (Session.Optimisation_WaitForNextIteration());
        }
        //End Main()

        private static void ElasticityModel(SollaVexData DataToSollaVex, double[] dParams, int iNumberOfPoints, int iNumberOfTimeSteps, double[,] Exx, double[,] Eyy, double[,] Exy, double[,] Sxx, double[,] Syy, double[,] Sxy)
        {
            //isotropic plane stress elasticity
            double dNumerator = dParams[0] / (1.0f - dParams[1] * dParams[1]);
            // dNumerator is E/(1-v²). dMu is E/(1+v), which equals 2G for shear modulus G =
            // E/(2(1+v)), so Sxy = 2G·Exy is the plane-stress shear relation for tensor shear
            // strain. Example: Ec = 200000 and vc = 0.3 give dNumerator ≈ 219780 and dMu ≈ 153846.
            // vc = 1 makes the first denominator zero, and the double division then yields
            // infinity or NaN instead of throwing.
            double dMu = dParams[0] / (1.0f + dParams[1]);
            //equation parameters can be precalculated when outside the main loop
            for (int i = 0; i < iNumberOfPoints; i++)
            {
                // Every element is computed independently, so the point-outer, time-inner order
                // can change freely.
                for (int j = 0; j < iNumberOfTimeSteps; j++)
                {
                    // Example with dNumerator ≈ 219780, vc = 0.3, Exx = 0.001 and Eyy = 0: Sxx ≈
                    // 219.8 and Syy ≈ 65.9.
                    Sxx[j, i] = dNumerator * (Exx[j, i] + dParams[1] * Eyy[j, i]);
                    Syy[j, i] = dNumerator * (Eyy[j, i] + dParams[1] * Exx[j, i]);
                    Sxy[j, i] = dMu * Exy[j, i];
                }
            }
        }

        //this is sufficiently flexible to work in a variety of different spatio-temporal contexts
        private static void GetStrainDataFromSollaVex(SollaVexData DataFromSollaVex, int iNumberOfPoints, int iNumberOfTimeSteps, double[,] Exx, double[,] Eyy, double[,] Exy)
        {
            // The tags must match the lowercase names in SollaVexData.VarTags. The indices are
            // looked up once and reused for every point and time step.
            int xx, yy, xy;

            xx = DataFromSollaVex.GetVariableIndex("exx");
            yy = DataFromSollaVex.GetVariableIndex("eyy");
            xy = DataFromSollaVex.GetVariableIndex("exy");

            for (int time = 0; time < iNumberOfTimeSteps; time++)
            {
                for (int point = 0; point < iNumberOfPoints; point++)
                {
                    // GetValue takes (point, time, var), the reverse of the [time, point] array
                    // order.
                    Exx[time, point] = DataFromSollaVex.GetValue(point, time, xx);
                    Eyy[time, point] = DataFromSollaVex.GetValue(point, time, yy);
                    Exy[time, point] = DataFromSollaVex.GetValue(point, time, xy);
                }
            }
        }


        //Unpick data from Double[,] by considering it as 1D array (can do this with multidimensional arrays, and only slightly more slowly)
        private static void SendStressToSollaVex_BULK(SollaVexData DataToSollaVex, int iNumberOfPoints, int iNumberOfTimeSteps, double[,] Sxx, double[,] Syy, double[,] Sxy)
        {
            // The destination must hold sxx, syy and sxy; GetDestinationDataSet_CMAT adds them
            // when they are absent.
            int xindex = DataToSollaVex.GetVariableIndex("sxx");
            int yindex = DataToSollaVex.GetVariableIndex("syy");
            int xyindex = DataToSollaVex.GetVariableIndex("sxy");

            for (int point = 0; point < iNumberOfPoints; point++)
            {
                // There is one buffer per point, holding all time steps interleaved as sxx, syy,
                // sxy. With 2 time steps it has 6 entries, and the syy of time step 1 sits at 1·3
                // + 1 = 4.
                double[] tempStress = new double[iNumberOfTimeSteps * 3];
                for (int time = 0; time < iNumberOfTimeSteps; time++)
                {
                    tempStress[time * 3] = Sxx[time, point];
                    tempStress[time * 3 + 1] = Syy[time, point];
                    tempStress[time * 3 + 2] = Sxy[time, point];
                }
                // This makes one call per point instead of three per point and time step. The
                // variable order passed here must match the slot order in tempStress.
                DataToSollaVex.SetVector_byArray(point, xindex, yindex, xyindex, tempStress);
            }
        }

        //Compare with direct sending of sets back to SollaVex
        private static void SendStressToSollaVex_Direct(SollaVexData DataToSollaVex, int iNumberOfPoints, int iNumberOfTimeSteps, double[,] Sxx, double[,] Syy, double[,] Sxy)
        {
            // This sends the same values as SendStressToSollaVex_BULK, but one at a time: 3 ×
            // points × time steps calls, e.g. 30000 for 1000 points and 10 steps.
            int xindex, yindex, xyindex;
            xindex = DataToSollaVex.GetVariableIndex("sxx");
            yindex = DataToSollaVex.GetVariableIndex("syy");
            xyindex = DataToSollaVex.GetVariableIndex("sxy");
            for (int point = 0; point < iNumberOfPoints; point++)
            {
                for (int time = 0; time < iNumberOfTimeSteps; time++)
                {
                    DataToSollaVex.SetValue(point, time, xindex, Sxx[time, point]);
                    DataToSollaVex.SetValue(point, time, yindex, Syy[time, point]);
                    DataToSollaVex.SetValue(point, time, xyindex, Sxy[time, point]);
                }
            }
        }

        //Access pattern of deformation gradient reshaped into time point arrays
        private static void GetDeformationGradientFromSollaVex(SollaVexData DataFromSollaVex, int iNumberOfPoints, int iNumberOfTimeSteps)
        {
            //Requires both f10, f20 etc and f01, f02, f12, matrix not an orthogonal tensor
            int f00, f01, f02, f10, f11, f12, f20, f21, f22;

            // Tag fRC fills row R, column C of the 3×3 matrix. All nine are read because
            // off-diagonal pairs such as f01 and f10 hold distinct values.
            f00 = DataFromSollaVex.GetVariableIndex("f00");
            f01 = DataFromSollaVex.GetVariableIndex("f01");
            f02 = DataFromSollaVex.GetVariableIndex("f02");

            f10 = DataFromSollaVex.GetVariableIndex("f10");
            f11 = DataFromSollaVex.GetVariableIndex("f11");
            f12 = DataFromSollaVex.GetVariableIndex("f12");

            f20 = DataFromSollaVex.GetVariableIndex("f20");
            f21 = DataFromSollaVex.GetVariableIndex("f21");
            f22 = DataFromSollaVex.GetVariableIndex("f22");


            //Array of matrices of deformation gradient
            double[,][,] DefGrad = new double[iNumberOfTimeSteps, iNumberOfPoints][,];

            for (int time = 0; time < iNumberOfTimeSteps; time++)
            {
                for (int point = 0; point < iNumberOfPoints; point++)
                {
                    // Each cell gets its own 3×3 array, since the jagged [time, point] outer array
                    // starts with null entries.
                    DefGrad[time, point] = new double[3, 3];
                    DefGrad[time, point][0, 0] = DataFromSollaVex.GetValue(point, time, f00);
                    DefGrad[time, point][0, 1] = DataFromSollaVex.GetValue(point, time, f01);
                    DefGrad[time, point][0, 2] = DataFromSollaVex.GetValue(point, time, f02);

                    DefGrad[time, point][1, 0] = DataFromSollaVex.GetValue(point, time, f10);
                    DefGrad[time, point][1, 1] = DataFromSollaVex.GetValue(point, time, f11);
                    DefGrad[time, point][1, 2] = DataFromSollaVex.GetValue(point, time, f12);

                    DefGrad[time, point][2, 0] = DataFromSollaVex.GetValue(point, time, f20);
                    DefGrad[time, point][2, 1] = DataFromSollaVex.GetValue(point, time, f21);
                    DefGrad[time, point][2, 2] = DataFromSollaVex.GetValue(point, time, f22);
                }
            }
        }

        //Function for fetching spatial data,  "constant_time"
        private static void GetSpatialConstantValuesFromSollaVex(SollaVexData DataFromSollaVex, int iNumberOfTimeSteps)
        {
            // time holds the index of the constant variable tagged "time", not a time step; step
            // is the time index.
            int time;

            time = DataFromSollaVex.GetVariableIndex("time");


            double[] dTimeVals = new double[iNumberOfTimeSteps];

            for (int step = 0; step < iNumberOfTimeSteps; step++)
            {
                // GetConstantValue takes (time, var) with no point, because a constant variable
                // has one value per time step.
                dTimeVals[step] = DataFromSollaVex.GetConstantValue(step, time);
            }
        }
    }

    //End Class
}
//End namespace
