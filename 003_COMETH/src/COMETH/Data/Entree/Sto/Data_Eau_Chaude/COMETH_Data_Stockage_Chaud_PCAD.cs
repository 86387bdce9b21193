/*
 * Describes one PCAD input: which generator it belongs to by position, its type and heating
 * management mode, the heating return setpoint, and its attached solar loop, centralised tank
 * assembly and decentralised tank assemblies. The constructor builds a solar loop and an empty
 * decentralised collection, but leaves the centralised assembly null until a caller sets it. The
 * I-prefixed read-only properties return the same fields the setters write, so replacing a field
 * through a setter changes what they return. The iterator copies the decentralised collection into
 * a new list on every read, so each enumerator works on a snapshot.
 */
using System;
using System.Collections.Generic;
using COMETH.Data.Entree.Sto.Data_PCAD;

namespace COMETH.Data.Entree.Sto.Data_Eau_Chaude
{
    // <summary> Classe de données d'entree PCAD </summary>
    public class COMETH_Data_PCAD : COMETH_Data_Input_Base, COMETH.Moteur.Sto.PCAD.ICOMETH_PCAD
    {
        #region Propriétés
        /// <summary> Position numérique sur la collection de réseaux générateurs </summary>
        public int Pos_Gen { get; set; }

        /// <summary> Type PCAD </summary>
        public RE2020.Extensions.E_Type_PCAD Type_PCAD { get; set; }

        /// <summary> Type de gestion </summary>
        public RE2020.Extensions.E_Type_Gestion_Chaud Type_Gest_Ch { get; set; }

        /// <summary> Température de consigne du retour chauffage </summary>
        public double Theta_Wm_Ch { get; set; }

        /// <summary> Boucle_solaire </summary>
        private RE2020.Extensions.Boucle_Solaire.ICOMETH_Data_Boucle_Solaire m_Boucle_solaire;
        /// <summary>
        /// The setter replaces the instance created in the constructor; assigning null makes
        /// IBoucle_solaire return null as well.
        /// </summary>
        public RE2020.Extensions.Boucle_Solaire.ICOMETH_Data_Boucle_Solaire Boucle_solaire { get { return m_Boucle_solaire; } set { m_Boucle_solaire = value; } }

        /// <summary> Assemblage_Ballon_Centralise_PCAD  </summary>
        private COMETH_Data_Assemblage_Ballon_Centralise_PCAD m_Assemblage_Ballon_Centralise_PCAD;
        /// <summary>
        /// No default is built for this field, so this property and
        /// IAssemblage_Ballon_Centralise_PCAD both return null until it is assigned.
        /// </summary>
        public COMETH_Data_Assemblage_Ballon_Centralise_PCAD Assemblage_Ballon_Centralise_PCAD { get { return m_Assemblage_Ballon_Centralise_PCAD; } set { m_Assemblage_Ballon_Centralise_PCAD = value; } }

        /// <summary> Assemblage_Ballon_Decentralise_PCAD_Collection  </summary>
        private COMETH_Data_Assemblage_Ballon_Decentralise_PCAD_Collection m_Assemblage_Ballon_Decentralise_PCAD_Collection;
        public COMETH_Data_Assemblage_Ballon_Decentralise_PCAD_Collection Assemblage_Ballon_Decentralise_PCAD_Collection { get { return m_Assemblage_Ballon_Decentralise_PCAD_Collection; } set { m_Assemblage_Ballon_Decentralise_PCAD_Collection = value; } }
        #endregion

        #region IEncapsulations
        /// <summary> Boucle solaire </summary>
        public RE2020.Extensions.Boucle_Solaire.ICOMETH_Data_Boucle_Solaire IBoucle_solaire { get { return m_Boucle_solaire; } }

        /// <summary> Assemblage ballon centralisé PCAD </summary>
        public COMETH_Data_Assemblage_Ballon_Centralise_PCAD IAssemblage_Ballon_Centralise_PCAD { get { return m_Assemblage_Ballon_Centralise_PCAD; } }

        /// <summary> Itérateur des Assemblage_Ballon_Decentralise_PCAD </summary>
        public IEnumerator<RE2020.Extensions.ICOMETH_Data_Assemblage_Ballon_Decentralise_PCAD> IAssemblage_Ballon_Decentralise_PCAD_Iterator
        {
            get
            {
                List<RE2020.Extensions.ICOMETH_Data_Assemblage_Ballon_Decentralise_PCAD> tLS = new List<RE2020.Extensions.ICOMETH_Data_Assemblage_Ballon_Decentralise_PCAD>();
                // Enumerating needs a non-null collection; the constructor provides an empty one,
                // which yields an empty enumerator.
                foreach (RE2020.Extensions.ICOMETH_Data_Assemblage_Ballon_Decentralise_PCAD tPCAD_decentr in m_Assemblage_Ballon_Decentralise_PCAD_Collection)
                {
                    tLS.Add(tPCAD_decentr);
                }
                return tLS.GetEnumerator();
            }
        }
        #endregion

        public COMETH_Data_PCAD()
            : base()
        {
            m_Name = "PCAD";
            // The solar loop is created as the generator-side data type and stored through its
            // interface.
            m_Boucle_solaire = new Gen.Data_Generateur.COMETH_Data_Boucle_Solaire();
            m_Assemblage_Ballon_Decentralise_PCAD_Collection = new COMETH_Data_Assemblage_Ballon_Decentralise_PCAD_Collection();
        }
    }

    /// <summary> collection pour stocker les PCAD </summary>
    public class COMETH_Data_PCAD_Collection : RE2020.Extensions.COMETH_Data_Base_Collection<COMETH_Data_PCAD>
    {
    }
}
