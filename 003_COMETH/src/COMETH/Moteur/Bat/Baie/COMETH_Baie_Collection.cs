/*
 * Holds the bays of a building and totals per-bay values over them. Coef_Trans_Ther and the
 * Calcul_Total_Flux methods each walk every bay once, add up one value per bay, and return 0 for
 * an empty collection. Calcul_flux_lumineux_RE2020 splits the bays by glazing type into nine fresh
 * sub-collections, three per type. It sums the T1, T2 and T3 fluxes within each and leaves the
 * nine sums both in the public Somme fields and in the 3x3 m_Total_Flt table, so those fields only
 * carry results after it has run.
 */
using RE2020.Extensions;

namespace COMETH.Moteur.Bat.Baie
{
    public class COMETH_Baie_Collection : COMETH_Collection_Base<COMETH_Baie>
    {
        private double m_Httf = 4;
        /// <summary>
        /// Null until Calcul_flux_lumineux_RE2020 runs. Rows 0, 1 and 2 hold the T1, T2 and T3 flux
        /// sums, and columns 0, 1 and 2 hold the GV, GVU and VN bays.
        /// </summary>
        internal double[,] m_Total_Flt;
        internal double m_Total_Flt_1_GV = 0, m_Total_Flt_1_GVU = 0, m_Total_Flt_VN = 0, m_Total_Flt_2_GV = 0, m_Total_Flt_2_GVU = 0, m_Total_Flt_2_VN = 0, m_Total_Flt_3_GV = 0, m_Total_Flt_3_GVU = 0, m_Total_Flt_3_VN = 0;
        public COMETH_Baie_Collection flt1_GV_collection, flt1_GVU_collection, flt1_VN_collection, flt2_GV_collection, flt2_GVU_collection, flt2_VN_collection, flt3_GV_collection, flt3_GVU_collection, flt3_VN_collection;
        public double Somme_flt1_GV_collection, Somme_flt1_GVU_collection, Somme_flt1_VN_collection, Somme_flt2_GV_collection, Somme_flt2_GVU_collection, Somme_flt2_VN_collection, Somme_flt3_GV_collection, Somme_flt3_GVU_collection, Somme_flt3_VN_collection;
        public double Httf
        {
            get { return m_Httf;}
            set { m_Httf = value; }
        }

        public COMETH_Baie_Collection()
        {

        }
        public COMETH_Baie_Collection(COMETH_Baie_Collection lBaie_Collection) : base(lBaie_Collection)
        {
        }

        public double Coef_Trans_Ther() 
        {
            double somme = 0;
            foreach (COMETH_Baie baie in this)
            {
                somme += baie.Hges_b;
            }
            return somme;
        }

       public void  Calcul_flux_lumineux_RE2020()
        {
            // Every call builds new sub-collections, so bays grouped by an earlier call are not
            // carried over. The same bay object is added to three of them, one per flux kind.
            flt1_GV_collection = new COMETH_Baie_Collection();
            flt1_GVU_collection = new COMETH_Baie_Collection();
            flt1_VN_collection = new COMETH_Baie_Collection();
            flt2_GV_collection = new COMETH_Baie_Collection();
            flt2_GVU_collection = new COMETH_Baie_Collection();
            flt2_VN_collection = new COMETH_Baie_Collection();
            flt3_GV_collection = new COMETH_Baie_Collection();
            flt3_GVU_collection = new COMETH_Baie_Collection();
            flt3_VN_collection = new COMETH_Baie_Collection();

            // Resetting the sums here keeps a repeated call from adding onto the results of the
            // previous one.
            Somme_flt1_GV_collection = 0;
            Somme_flt1_GVU_collection = 0;
            Somme_flt1_VN_collection = 0;
            Somme_flt2_GV_collection = 0;
            Somme_flt2_GVU_collection = 0;
            Somme_flt2_VN_collection = 0;
            Somme_flt3_GV_collection = 0;
            Somme_flt3_GVU_collection = 0;
            Somme_flt3_VN_collection = 0;
            foreach (COMETH_Baie baie in this)
            {
                // Any type other than GV or GVU lands in the VN group.
                if (baie.Type_Baie == E_Type_Baie.GV)
                {
                    flt1_GV_collection.Add(baie);
                    flt2_GV_collection.Add(baie);
                    flt3_GV_collection.Add(baie);
                }
                else if (baie.Type_Baie == E_Type_Baie.GVU)
                {
                    flt1_GVU_collection.Add(baie);
                    flt2_GVU_collection.Add(baie);
                    flt3_GVU_collection.Add(baie);
                }
                else
                {
                    flt1_VN_collection.Add(baie);
                    flt2_VN_collection.Add(baie);
                    flt3_VN_collection.Add(baie);
                }


            }
            if (flt1_GV_collection != null)
            {
                // Example: two GV bays whose Calcul_Flux_T1_baie returns 3 and 5 give
                // Somme_flt1_GV_collection = 8, which is later stored in m_Total_Flt[0,0].
                foreach (COMETH_Baie baie in flt1_GV_collection)
                {
                    Somme_flt1_GV_collection += baie.Calcul_Flux_T1_baie();
                }
            }
            if (flt1_GVU_collection != null)
            {
                foreach (COMETH_Baie baie in flt1_GVU_collection)
                {
                    Somme_flt1_GVU_collection += baie.Calcul_Flux_T1_baie();
                }
            }
            if (flt1_VN_collection != null)
            {
                foreach (COMETH_Baie baie in flt1_VN_collection)
                {
                    Somme_flt1_VN_collection += baie.Calcul_Flux_T1_baie();
                }
            }
            if (flt2_GV_collection != null)
            {
                // The second set of sums uses the T2 flux of the same bays that were summed for
                // T1.
                foreach (COMETH_Baie baie in flt2_GV_collection)
                {
                    Somme_flt2_GV_collection += baie.Calcul_Flux_T2_baie();
                }
            }
            if (flt2_GVU_collection != null)
            {
                foreach (COMETH_Baie baie in flt2_GVU_collection)
                {
                    Somme_flt2_GVU_collection += baie.Calcul_Flux_T2_baie();
                }
            }
            if (flt2_VN_collection != null)
            {
                foreach (COMETH_Baie baie in flt2_VN_collection)
                {
                    Somme_flt2_VN_collection += baie.Calcul_Flux_T2_baie();
                }
            }
            if (flt3_GV_collection != null)
            {
                // The third set uses the T3 flux, filling the last row of the table.
                foreach (COMETH_Baie baie in flt3_GV_collection)
                {
                    Somme_flt3_GV_collection += baie.Calcul_Flux_T3_baie();
                }
            }
            if (flt3_GVU_collection != null)
            {
                foreach (COMETH_Baie baie in flt3_GVU_collection)
                {
                    Somme_flt3_GVU_collection += baie.Calcul_Flux_T3_baie();
                }
            }
            if (flt3_VN_collection != null)
            {
                foreach (COMETH_Baie baie in flt3_VN_collection)
                {
                    Somme_flt3_VN_collection += baie.Calcul_Flux_T3_baie();
                }
            }

            // Stocker les sommes de flux T1_baie,_T2_baie et T3_baie dans un tableau

            m_Total_Flt = new double[3, 3];

            // A new table is allocated on each call, so a reference taken earlier to m_Total_Flt
            // still sees the old sums.
            m_Total_Flt[0,0] = Somme_flt1_GV_collection;
            m_Total_Flt[0,1] = Somme_flt1_GVU_collection;
            m_Total_Flt[0,2] = Somme_flt1_VN_collection;
                 
            m_Total_Flt[1,0] = Somme_flt2_GV_collection;
            m_Total_Flt[1,1] = Somme_flt2_GVU_collection;
            m_Total_Flt[1,2] = Somme_flt2_VN_collection;

            m_Total_Flt[2,0] = Somme_flt3_GV_collection;
            m_Total_Flt[2,1] = Somme_flt3_GVU_collection;
            m_Total_Flt[2,2] = Somme_flt3_VN_collection;
        }

        /// <summary>
        /// Each of the four totals below calls its per-bay method once per bay in enumeration
        /// order. None of them reads the sub-collections built by Calcul_flux_lumineux_RE2020.
        /// </summary>
        public double Calcul_Total_Flux_s1()
        {
            double total_flt_s1 = 0;
            foreach (COMETH_Baie baie in this)
            {
                total_flt_s1 += baie.Calcul_Flux_s1_baie();
            }

            return total_flt_s1;
        }

        public double Calcul_Total_Flux_s2()
        {
            double total_flt_s2 = 0;
            foreach (COMETH_Baie baie in this)
            {
                total_flt_s2 += baie.Calcul_Flux_s2_baie();
            }

            return total_flt_s2;
        }

        public double Calcul_Total_Flux_s3()
        {
            double total_flt_s3 = 0;
            foreach (COMETH_Baie baie in this)
            {
                total_flt_s3 += baie.Calcul_Flux_s3_baie();
            }

            return total_flt_s3;
        }
        public double Calcul_Total_Flux_tvc()
        {
            double Somme_flt_tvc = 0;
            foreach (COMETH_Baie baie in this)
            {
                Somme_flt_tvc += baie.Calcul_Flux_tvc_baie();
            }
            return Somme_flt_tvc;
        }

    }

}
