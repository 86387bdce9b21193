/*
 * Samples a solver function over an interval and writes one "x;f(x)" line per sample to
 * Plotter.txt in the working directory.
 */
using System;
using COMETH.Exceptions;

namespace Math_GARTARA.Analyse_Fonctionnelle
{
    class Plotter
    {
        private Plotter()
        {

        }

        ~Plotter() 
        {
        }
        public void Plot(ICOMETH_Entree_Solveur aFonctionAPlotter, double aXMin, double aXMax, double aPas) 
        {
            using (System.IO.StreamWriter lWriter = new System.IO.StreamWriter("Plotter.txt")) 
            {
                try
                {
                    // The file is already opened and truncated when this check throws.
                    if (aXMax < aXMin) throw new SimulationException("La Valeur maximale doit être supérieure à la valeur minimale");
                    // The sample count is floor((max-min)/step), and the upper bound is excluded:
                    // 0 to 1 with step 0.25 writes x = 0, 0.25, 0.5 and 0.75.
                    Int32 lTailleTableau = (Int32)Math.Floor((aXMax - aXMin) / aPas);

                    Double[] lX = new Double[lTailleTableau];

                    for (int i = 0; i < lTailleTableau ; i++)
                    {
                        Double lXi = aXMin + i * aPas;
                        lWriter.WriteLine(lXi.ToString() + ";" + aFonctionAPlotter.Function_To_Solve(lXi).ToString());
                    }
                }
                finally 
                {
                    lWriter.Close();
                }
            }
        }
    }
}
