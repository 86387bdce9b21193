using System;
using COMETH.Data.Entree.Data_Projet;
using COMETH.Data.Sortie.Bat.Data_Projet;
using COMETH.Moteur.Bat.Batiment;

namespace COMETH.Moteur.Projet
{
    /// <summary>
    /// Classe représentant le projet simulé : porte les bâtiments du moteur et les données d'entrée et de sortie du projet
    /// </summary>
    public class COMETH_Projet
    {
        #region ATTRIBUTS

        private COMETH_Data_Projet m_Data_Entree_Projet;
        private COMETH_Data_Sortie_Projet m_Data_Sortie_Projet;
        private COMETH_Batiment_Collection m_Batiment_Collection = new COMETH_Batiment_Collection();

        #endregion

        #region ACCESSEURS

        public COMETH_Data_Sortie_Projet Data_Sortie_Projet
        {
            get { return m_Data_Sortie_Projet; }
        }

        internal COMETH_Batiment_Collection Batiment_Collection
        {
            get { return m_Batiment_Collection; }
        }

        #endregion

        #region METHODES

        /// <summary>
        /// Simulation du projet à partir de ses données d'entrée ; les résultats sont écrits dans aData_Sortie_Projet
        /// </summary>
        public void CompletedIntegratorStep(COMETH_Data_Projet aData_Entree_Projet, COMETH_Data_Sortie_Projet aData_Sortie_Projet)
        {
            m_Data_Entree_Projet = aData_Entree_Projet;
            m_Data_Sortie_Projet = aData_Sortie_Projet;
            // La création des objets moteur (cadenceur, climat, bâtiments...) et le pilotage du cadenceur ne font pas partie de ce fragment.
            throw new NotImplementedException("COMETH_Projet.CompletedIntegratorStep : la simulation du projet n'est pas encore écrite");
        }

        #endregion
    }

    /// <summary>
    /// Chemins où chercher les dll d'extensions du moteur
    /// </summary>
    public static class ExtensionSetup
    {
        public static string Path_Extension { get; set; }

        public static string Path_Extension_Integrated { get; set; }
    }

    /// <summary>
    /// Données d'une distribution de rafraîchissement direct fournie par une extension (l'objet moteur est retrouvé par le type de la donnée)
    /// </summary>
    public interface IData_Distribution_Rafraichissement_Direct_Extension
    {
    }
}
