namespace COMETH.Moteur.Bat.Groupe
{
    /// <summary>
    /// Sums per-group values over every group in the collection. An empty collection returns 0 from
    /// each total.
    /// </summary>
    internal class COMETH_Groupe_Collection : COMETH_Collection_Base<COMETH_Groupe>
    {
        #region propriétés

        double m_AT = 0;
        double m_AT_Perm = 0;

        #endregion

        #region Constructeurs
        public COMETH_Groupe_Collection()
            : base()
        {
        }


        #endregion

        /// <summary>
        /// calcule la surface des parois déperditives
        /// </summary>
        public double Calcul_Surface_Parois_Dep_Groupes()
        {
            // Reset before summing so repeated calls do not accumulate. The total stays in m_AT
            // after the call.
            m_AT = 0;
            foreach (COMETH_Groupe igroupe in this)
            {
                m_AT += igroupe.O_AT_gr;
            }
            return m_AT;
        }

        /// <summary>
        /// calcule la surface des parois déperditives de plancher
        /// </summary>
        public double Calcul_Surface_Parois_Dep_Plancher_Bas_Groupes()
        {
            // Same reset as m_AT, so each call restarts from zero and keeps its result in
            // m_AT_Perm.
            m_AT_Perm = 0;
            foreach (COMETH_Groupe igroupe in this)
            {
                m_AT_Perm += igroupe.O_AT_Perm_gr;
            }
            return m_AT_Perm;
        }

        /// <summary>
        /// donne la surface utile totale de la collection
        /// </summary>
        public double Calcul_Surface_Utile_Groupes()
        {
            double lAgr = 0;
            foreach (COMETH_Groupe igroupeS in this)
            {
                lAgr += igroupeS.Agr;
            }
            return lAgr;
        }

        /// <summary>
        /// donne la surface de baies sud
        /// </summary>
        public double Calcul_Surface_Baies_Sud_Groupes()
        {
            // Adds each group's own south-bay surface. An empty collection gives 0.
            double lAgr = 0;
            foreach (COMETH_Groupe igroupeS in this)
            {
                lAgr = lAgr + igroupeS.Calcul_Surface_Baies_Sud_Groupe();

            }
            return lAgr;
        }

        public double Calcul_Total_Surface_Parois_Groupes()
        {
            double lAgr = 0;
            foreach (COMETH_Groupe igroupeS in this)
                lAgr = lAgr + igroupeS.Paroi_Opaque_Collection.Calcul_Total_Surface_Parois();
            return lAgr;
        }

        public double Calcul_Longueur_Total_Groupes()
        {
            double lAgr = 0;
            foreach (COMETH_Groupe iGroupe in this)
            {
                lAgr = lAgr + iGroupe.Lineaire_Collection.Calcul_Longueur_Total();
            }
            return lAgr;
        }

        /// <summary>
        /// méthode permettant d'initialiser la valeur de la consommation d'énergie finale (calcHP)
        /// de chaque zone
        /// </summary>
        public void Init_Conso()
        {
            // Only delegates: each group resets its own consumption.
            foreach (COMETH_Groupe iGroupe in this)
            {
                iGroupe.Init_Conso();
            }
        }
    }

}
