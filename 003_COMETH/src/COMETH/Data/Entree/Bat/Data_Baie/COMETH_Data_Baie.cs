/*
 * Holds the input data for one window or glazed bay and exposes it to the engine through
 * ICOMETH_Baie. The constructor creates the protection collection, the mask collection and the
 * opening-management object, so the getters return non-null objects until a setter replaces them.
 * The protection collection is reached in two ways: directly as the concrete collection, and as a
 * fresh enumerator of ICOMETH_Protection_Mobile built on each read. The opening-management object
 * is shared between the settable Gestion_Ouverture property and the read-only IGestion_Ouverture
 * view. COMETH_Data_Baie_Collection groups several bays and adds nothing to its base collection.
 */
#region "Importations"
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Numerics;
using System.Xml.Serialization;
using COMETH.Moteur;
using COMETH.Moteur.Bat.Baie;
using COMETH.Moteur.Bat.Baie.Gestion;
using COMETH.Moteur.Bat.Protection_Solaire;
using COMETH.Moteur.Eex.Meteo;
using RE2020.Extensions;
using COMETH.Moteur.Bat.Gestion_Ouverture;
#endregion

using COMETH.Moteur.Eex.Masque;


namespace COMETH.Data.Entree.Bat.Data_Baie
{
    public class COMETH_Data_Baie : COMETH_Data_Input_Base, ICOMETH_Baie
    {

        #region ctor
        public COMETH_Data_Baie()
        {
            // Default name for every new bay; callers can overwrite it through the base class.
            this.m_Name = "baie";
            m_Masque_Collection = new Eex.Data_Masque.COMETH_Data_Masque_Collection();
            m_Protection_Mobile_Collection = new Data_Protection_Solaire.COMETH_Data_Protection_Mobile_Collection();
            this.m_Gestion_Ouverture = new Data_Gestion_Ouverture.COMETH_Data_Gestion_Ouverture();

        }

        #endregion

        #region parametres

        private Data_Protection_Solaire.COMETH_Data_Protection_Mobile_Collection m_Protection_Mobile_Collection;
        private Eex.Data_Masque.COMETH_Data_Masque_Collection m_Masque_Collection;
        private Data_Gestion_Ouverture.COMETH_Data_Gestion_Ouverture m_Gestion_Ouverture;

        public int Id_Et { get; set; }
        public int Id_Ori { get; set; }
        public double Ab { get; set; }

        public double Uap_Vert { get; set; }
        public double Usp_Vert { get; set; }
        public double Uap_Horiz { get; set; }
        public double Usp_Horiz { get; set; }

        public double Bb { get; set; }

        public double Sw1_sp_annee { get; set; }
        public double Sw2_sp_annee { get; set; }
        public double Sw3_sp_annee { get; set; }


        public double Sw1_sp_ete
        { get; set; }
        public double Sw2_sp_ete
        { get; set; }
        public double Sw3_sp_ete
        { get; set; }

        public int[] Id_Mas { get; set; }

        public double Flf { get; set; }
        public double Tli_sp { get; set; }
        public double Tlid_sp { get; set; }
        public int Id_Gestion_Auto_PM { get; set; }
        public double Taux_Pass_Air_P { get; set; }
        public bool PM2 { get; set; }
        public double Rouv_Max { get; set; }

        /// <summary>
        /// Kept apart from Protection_Mobile_Collection; nothing in this class keeps the two in
        /// step.
        /// </summary>
        public int[] Id_Protection { get; set; }
        public bool Prot_Ext { get; set; }
        public double[][] Cpr { get; set; }
        public E_Type_volume Type_volume { get; set; }

        public E_Type_Baie Type_Baie { get; set; }
        public Data_Protection_Solaire.COMETH_Data_Protection_Mobile_Collection Protection_Mobile_Collection
        {
            get
            {
                return m_Protection_Mobile_Collection;
            }
            set
            {
                m_Protection_Mobile_Collection = value;
            }
        }

        public Data_Gestion_Ouverture.COMETH_Data_Gestion_Ouverture Gestion_Ouverture { get { return this.m_Gestion_Ouverture; } set { this.m_Gestion_Ouverture = value; } }
        /// <summary>
        /// Each read copies the current items into a new list, so items added to the collection
        /// after the read are not seen by that enumerator. When the collection has been set to null
        /// the property returns null rather than an empty enumerator, so callers must check for
        /// null before calling MoveNext.
        /// </summary>
        public IEnumerator<ICOMETH_Protection_Mobile> IProtection_Mobile_iterator
        {
            get
            {
                List<ICOMETH_Protection_Mobile> Liste = new List<ICOMETH_Protection_Mobile>();
                if (this.m_Protection_Mobile_Collection == null) return null;
                for (int i = 0; i < this.m_Protection_Mobile_Collection.Count; i++) Liste.Add(this.m_Protection_Mobile_Collection[i]);
                return Liste.GetEnumerator();
            }
        }
        /// <summary>
        /// Returns the same object as Gestion_Ouverture, typed as the read-only engine interface,
        /// so changes made through the concrete property show up here.
        /// </summary>
        public ICOMETH_Gestion_Ouverture IGestion_Ouverture { get { return this.m_Gestion_Ouverture; } }

        #endregion

       
        #region fonctions

        #endregion




    }
    /// <summary>
    /// Typed collection of bays; all storage and indexing come from COMETH_Data_Base_Collection.
    /// </summary>
    public class COMETH_Data_Baie_Collection : COMETH_Data_Base_Collection<COMETH_Data_Baie>
    {
        #region ctor
        public COMETH_Data_Baie_Collection() : base()
        {
            
        }
        #endregion


    }



}
