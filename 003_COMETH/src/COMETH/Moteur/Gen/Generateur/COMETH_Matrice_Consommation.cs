using COMETH.Data.Entree;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie;
using RE2020.Extensions;
using System;

namespace COMETH.Moteur.Gen.Generateur
{
    /// <summary>
    /// Matrice de consommation contenant un champ de consommation par fonction de generateur et par energie
    /// </summary>
    public class COMETH_Matrice_Consommation
    {
        /// <summary>
        /// Tableau des consommations à chaque index
        /// </summary>
        double[] m_Ce;
        /// <summary>
        /// Nombre maximum de consommation non mutualisable
        /// </summary>
        const int m_Max_Length = 20;

        public COMETH_Matrice_Consommation()
        {
            // Twenty slots, all zero at start. Rows of six fill 18 of them.
            m_Ce = new double[m_Max_Length];
        }

        /// <summary>
        /// Accès à la chaleur fournie ou à l'électricité consommée par le service de génération <paramref name="aIndex"/> avec :
        /// <para> 
        /// aIndex = 0 : Chaquffage
        /// aIndex = 1 : ECS
        /// aIndex = 2 : Refroidissement
        /// </para>
        /// </summary>
        /// <param name="aIndex">Index qui défini le champs a manipuler</param>
        public double this[int aIndex]
        {
            // Raw slot access, checked only by the array's own bounds.
            get { return m_Ce[aIndex]; }
            set { m_Ce[aIndex] = value; }
        }

        /// <summary>
        /// Accès à la chaleur fournie ou à l'électricité consommée par le service de génération <paramref name="aFonction_Gen_Id_En_Gen"/> avec :
        /// <para>
        /// aFonction_Gen_Id_En_Gen = EC = 1 : Chaquffage
        /// aFonction_Gen_Id_En_Gen = EF = 2 : ECS
        /// aFonction_Gen_Id_En_Gen = FR = 3 : Refroidissement
        /// </para>
        /// </summary>
        /// <param name="aFonction_Gen_Id_En_Gen">Index qui définit le champs à manipuler</param>
        public double this[E_Fonction_Gen_Id_En_Gen aFonction_Gen_Id_En_Gen]
        {
            // Uses the enum value directly as the slot, with no row offset. A value below 6
            // therefore addresses the same slot as an energy of the first row of the two-key
            // indexer.
            get { return m_Ce[(int)aFonction_Gen_Id_En_Gen]; }
            set { m_Ce[(int)aFonction_Gen_Id_En_Gen] = value; }
        }

        /// <summary>
        /// Accès à la chaleur fournie ou à l'électricité consommée par l'identifiant <paramref name="aIdEnGen"/> par le générateur en fonction <paramref name="aId_Fonc_gen"/>
        /// <para>
        /// Fonction ECS : 
        /// aIdEnGen = Elec = 0 : Elec
        /// aIdEnGen = UrbainPerm = 1 : Réseau urbain
        /// aIdEnGen = BoisBuche = 2 : Bois bûche
        /// aIdEnGen = GazNat = 3 : Gaz naturel
        /// aIdEnGen = Combustibles = 4 : Combustibles liquides
        /// aIdEnGen = BoisPlaquette = 5 : Bois plaquette 
        /// </para> 
        /// </summary>
        public double this[E_Fonction_Generateur aId_Fonc_gen, E_Id_En_Gen aIdEnGen]
        {
            // Rows of six energies per generator function, laid out at (function - 1) * 6 +
            // energy: function 2 with energy 3 uses slot 9. Energy must stay within 0 to 5 or it
            // spills into the next row. A function whose row passes slot 19 throws
            // IndexOutOfRangeException.
            get { return m_Ce[((int)aId_Fonc_gen - 1) * 6 + (int)aIdEnGen]; }
            set { m_Ce[((int)aId_Fonc_gen - 1) * 6 + (int)aIdEnGen] = value; }
        }

        /// <summary>
        /// Réinitialise tous les champs d'energie
        /// </summary>
        public void Clear()
        {
            // Clears all twenty slots, including the two outside any row.
            for (int i = 0; i < m_Max_Length; i++)
            {
                m_Ce[i] = 0;
            }
        }
        /// <summary>
        /// Réinitialise les champ d'energie pour une fonction générateur données
        /// </summary>
        /// <param name="aFoncGen">Fonction générateur</param>          
        public void Clear(E_Fonction_Generateur aFoncGen)
        {
            // Only the six slots of one row are cleared.
            int lIndex = ((int)aFoncGen - 1) * 6;

            for (int i = 0; i < 6; i++)
            {
                m_Ce[lIndex + i] = 0;
            }
        }
        /// <summary>
        /// Ajoute les consommation par Fonction génerateur et par énergie d'une matrice de consommation dans la matrice <paramref name="alhd1"/>
        /// </summary>
        /// <param name="alhd1">Matrice cible</param>
        public void AddTo(COMETH_Matrice_Consommation alhd1)
        {
            // Adds every slot onto the target, including those outside any row. This matrix is
            // unchanged.
            for (int i = 0; i < m_Max_Length; i++)
            {
                alhd1[i] += this.m_Ce[i];
            }
        }
        /// <summary>
        /// Multiplie les champ d'energie pour une fonction générateur données par une valeur
        /// </summary>
        /// <param name="aFoncGen">Fonction générateur</param>
        /// <param name="a">Valeur de multiplication</param>
        public void Multiply_Line(E_Fonction_Generateur aFoncGen, double a)
        {
            int lIndex = ((int)aFoncGen - 1) * 6;

            for (int i = 0; i < 6; i++)
            {
                this.m_Ce[lIndex + i] *= a;
            }
        }
        /// <summary>
        /// Ajoute une valeur aux champ d'energie pour une fonction générateur données
        /// </summary>
        /// <param name="aFoncGen">Fonction générateur</param>
        /// <param name="a">Valeur à ajouter</param>
        public void Sum_Line(E_Fonction_Generateur aFoncGen, double a)
        {
            // Adds a to each of the six energies, so the row total grows by 6 × a: a value of 0.5
            // raises it by 3.
            int lIndex = ((int)aFoncGen - 1) * 6;

            for (int i = 0; i < 6; i++)
            {
                this.m_Ce[lIndex + i] += a;
            }
        }

        /// <summary>
        /// Copie les chaleur fournie ou à l'électricité consommée par le service et rempli <paramref name="aMatConso"/> 
        /// </summary>
        /// <param name="aMatConso">Matrice cible</param>
        public void CopyTo(COMETH_Matrice_Consommation aMatConso)
        {

            // Overwrites every slot of the target rather than adding to it.
            for (int i = 0; i < m_Max_Length; i++)
            {
                aMatConso[i] = this[i];
            }
        }

        /// <summary>
        /// Additionne les éléments de la ligne de la matrice de consommation en entrée à ceux de la ligne de la matrice ciblée
        /// </summary>
        /// <param name="e_Fonction_Generateur">Fonction générateur</param>
        /// <param name="aCOMETH_Matrice_Consommation">Matrice ciblée</param>
        public void AddLineTo(E_Fonction_Generateur e_Fonction_Generateur, COMETH_Matrice_Consommation aCOMETH_Matrice_Consommation)
        {
            // Only the target row changes. Other rows of the target are kept.
            int lIndex = ((int)e_Fonction_Generateur - 1) * 6;

            for (int i = 0; i < 6; i++)
            {
                aCOMETH_Matrice_Consommation[lIndex + i] += this[lIndex + i];
            }
        }

        /// <summary>
        /// Accumulates rather than assigns, so repeated calls in one step sum their energies.
        /// </summary>
        public void Add(E_Fonction_Generateur e_Fonction_Generateur, RT_Consommations_Energies Q_Cef)
        {
            this[e_Fonction_Generateur, E_Id_En_Gen.GazNat] += Q_Cef[E_Id_En_Gen.GazNat];
            this[e_Fonction_Generateur, E_Id_En_Gen.BoisBuche] += Q_Cef[E_Id_En_Gen.BoisBuche];
            this[e_Fonction_Generateur, E_Id_En_Gen.Combustibles] += Q_Cef[E_Id_En_Gen.Combustibles];
            this[e_Fonction_Generateur, E_Id_En_Gen.UrbainPerm] += Q_Cef[E_Id_En_Gen.UrbainPerm];
            this[e_Fonction_Generateur, E_Id_En_Gen.Elec] += Q_Cef[E_Id_En_Gen.Elec];
            this[e_Fonction_Generateur, E_Id_En_Gen.BoisPlaquette] += Q_Cef[E_Id_En_Gen.BoisPlaquette];
        }
        /// <summary>
        /// Donne le total  de chaleur fournie ou d'électricité consommée pour le service passé en paramètre
        /// </summary>
        /// <param name="aFonction_Generateur">Service auquel on s'intéresse</param>
        /// <returns>Le total  de chaleur fournie ou d'électricité consommée</returns>
        public double GetTotalCef(E_Fonction_Generateur aFonction_Generateur)
        {
            // Sum of the six energies of one row: 2 + 0 + 0 + 0 + 3 + 0 gives 5.
            return this[aFonction_Generateur, E_Id_En_Gen.GazNat] + this[aFonction_Generateur, E_Id_En_Gen.BoisBuche] + this[aFonction_Generateur, E_Id_En_Gen.Combustibles]
                + this[aFonction_Generateur, E_Id_En_Gen.UrbainPerm] + this[aFonction_Generateur, E_Id_En_Gen.Elec] + this[aFonction_Generateur, E_Id_En_Gen.BoisPlaquette];
        }
    }
}
