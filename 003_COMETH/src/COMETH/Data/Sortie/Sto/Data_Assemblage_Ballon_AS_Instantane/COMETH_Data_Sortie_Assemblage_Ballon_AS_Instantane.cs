/*
 * Output record for an instantaneous storage assembly that exposes generator-style results through
 * ICOMETH_Data_Sortie_Generateur. The constructor builds its own generator and generic-storage
 * output objects, which hold most of the series. It also adds one remaining-power array sized to
 * the simulation step count. The properties about an associated extension generator are fixed:
 * they report none and ignore assignments.
 */
using GARTARA_Data;
using COMETH.Data;
using RE2020.Extensions;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_Generique;

namespace COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_AS_Instantane
{
    public class COMETH_Data_Sortie_Assemblage_Ballon_AS_Instantane : COMETH_Data_Objet_Base, ICOMETH_Data_Sortie_Generateur
    {
        public COMETH_Data_Sortie_Assemblage_Ballon_AS_Instantane()
        {
            m_Data_Sortie_Generateur = new COMETH_Data_Sortie_Generateur();
            m_Data_Sortie_Assemblage_Ballon_Generique = new COMETH_Data_Sortie_Assemblage_Ballon_Generique();
            
            // The remaining-power array gets one slot per step, read once from Cadenceur at
            // construction. A step count of zero leaves it empty.
            int lNbPasTemps = Cadenceur.Duree_Simul.Valeur;
            m_O_Q_rest= new double[lNbPasTemps];
        }

        public COMETH_Data_Sortie_Generateur Data_Sortie_Generateur
        {
            get { return m_Data_Sortie_Generateur; }
            set { m_Data_Sortie_Generateur = value; }
        }

        public COMETH_Data_Sortie_Assemblage_Ballon_Generique Data_Sortie_Assemblage_Ballon_Generique
        {
            get { return m_Data_Sortie_Assemblage_Ballon_Generique; }
            set { m_Data_Sortie_Assemblage_Ballon_Generique = value; }
        }

        public int IdGeneration { get; set; }

        /// <summary>
        /// Nombre de gnr identique
        /// </summary>
        public int nb_assembl { get; set; }
        
        [GARTARA_Data_Property(Title="Puissance restante", Unit = "W")]
        public double[] O_Q_rest
        {
            get { return m_O_Q_rest; }
            set { m_O_Q_rest = value; }
        }


        /// <summary>
        /// This always returns null and the setter discards the value, so any reader finds no
        /// extension generator here. The flag below is likewise always false.
        /// </summary>
        public IMoteur_Generateur Generateur_Extension_Associe { get { return null; } set { } }

        public bool IsAssociatedToGenerateurExtension { get { return false; } set { } }

        public E_Id_En_Gen O_Id_En_Gen { get; set; }

        private COMETH_Data_Sortie_Generateur m_Data_Sortie_Generateur;
        private COMETH_Data_Sortie_Assemblage_Ballon_Generique m_Data_Sortie_Assemblage_Ballon_Generique;

        private double[] m_O_Q_rest;
    }
}
