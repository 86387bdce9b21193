/*
 * Models heat and cold emitters and the collections that share a group's demand among them. Each
 * emitter is filled from an input description, and its computed values Rat_eff, Psys and A_eff
 * stay at zero until its collection sets them. Calcul_Rat_eff has to run first, because
 * Puis_Req_Emet, Sur_Effe_Emet and the weighted aggregate properties all multiply by the Rat_eff
 * it stores on each emitter. Puis_Req_Emet_Total then sums the per-emitter powers back into one
 * figure.
 */
using RE2020;
using RE2020.Extensions.Emetteur_Froid;
using RE2020.Extensions.Enums;
using RE2020.Extensions.Ventilateur_Local;
using System;

namespace COMETH.Moteur.Emi.Emetteur
{
    /// <summary>
    /// Holds the per-emitter coefficients, plus the values the owning collection writes back:
    /// share, required power and effective area.
    /// </summary>
    internal abstract class COMETH_Emetteur : COMETH_Objet
    {
        private bool m_IsConnectedToBoucheConduit;
        private int m_IdBoucheConduit;
        /// <summary>
        /// Share of the group given to this emitter, written only by Calcul_Rat_eff of the
        /// collection.
        /// </summary>
        private double m_Rat_eff;
        /// <summary>
        /// Required power, written by Puis_Req_Emet; COMETH_Ventilateur_Local reads it through
        /// Get_Psys_Ch_On or Get_Psys_Fr_On.
        /// </summary>
        private double m_Psys;
        /// <summary>
        /// Effective area, written by Sur_Effe_Emet.
        /// </summary>
        private double m_A_eff;
        /// <summary>
        /// Both constructors replace these initial values: Copy overwrites them from the input, and
        /// the parameterless constructor sets Pem_conv, Psd and Rat_em to 1. The 0.5 values are
        /// therefore not seen after construction.
        /// </summary>
        private double m_Pem_conv = 0.5;
        private double m_Psd = 0.5;
        private double m_Dela_Temp_vt = 0;
        private double m_Dela_Temp_vs = 0;
        private double m_Dela_presence_ch = 0;
        private double m_Cem = 1;
        private double m_Per_dos = 0;
        private double m_Rat_em = 0.5;

        /// <summary>
        /// Builds the emitter from the input through Copy; Rat_eff, Psys and A_eff keep their zero
        /// defaults.
        /// </summary>
        protected COMETH_Emetteur(ICOMETH_Emetteur aEmetteur, COMETH.Moteur.Bat.Groupe.ICOMETH_Groupe aGroupe)
        {
            Copy(aEmetteur, aGroupe);
        }

        /// <summary>
        /// With Cem and Rat_em both at 1, every default emitter in a collection receives an equal
        /// share from Calcul_Rat_eff.
        /// </summary>
        protected COMETH_Emetteur()
        {
            m_Cem = 1;
            m_Dela_Temp_vs = 0;
            m_Dela_Temp_vt = 0;
            m_Dela_presence_ch = 0;
            m_Pem_conv = 1;
            m_Per_dos = 0;
            m_Psd = 1;
            m_Rat_em = 1;
        }
        public double Pem_conv
        {
            get { return m_Pem_conv; }
            set { m_Pem_conv = value; }
        }

        public double Psd { get => m_Psd; set => m_Psd = value; }
        public double Rat_em { get => m_Rat_em; set => m_Rat_em = value; }
        public double Per_dos { get => m_Per_dos; set => m_Per_dos = value; }
        public double Cem { get => m_Cem; set => m_Cem = value; }
        public double Dela_Temp_vs { get => m_Dela_Temp_vs; set => m_Dela_Temp_vs = value; }
        public double Dela_presence_ch { get => m_Dela_presence_ch; set => m_Dela_presence_ch = value; }
        public double Dela_Temp_vt { get => m_Dela_Temp_vt; set => m_Dela_Temp_vt = value; }

        public double Psys { get => m_Psys; set => m_Psys = value; }
        public bool IsConnectedToBoucheConduit { get => m_IsConnectedToBoucheConduit; set => m_IsConnectedToBoucheConduit = value; }
        public int IdBoucheConduit { get => m_IdBoucheConduit; set => m_IdBoucheConduit = value; }
        public double Rat_eff { get => m_Rat_eff; set => m_Rat_eff = value; }
        public double A_eff { get => m_A_eff; set => m_A_eff = value; }

        /// <summary>
        /// Copies only input coefficients, so calling it again leaves Rat_eff, Psys and A_eff as
        /// computed. The input's Delta_* values go into the Dela_* fields.
        /// </summary>
        public void Copy(ICOMETH_Emetteur aEmetteur, COMETH.Moteur.Bat.Groupe.ICOMETH_Groupe aGroupe)
        {
            m_Psd = aEmetteur.Psd;
            m_Pem_conv = aEmetteur.Pem_conv;
            m_Cem = aEmetteur.Cem;
            m_Dela_Temp_vs = aEmetteur.Delta_Temp_vs;
            m_Dela_Temp_vt = aEmetteur.Delta_Temp_vt;
            m_Dela_presence_ch = aEmetteur.Delta_presence_ch;
            m_Per_dos = aEmetteur.Per_dos;
            m_Rat_em = aEmetteur.Rat_em;

            // Index is what a local fan compares with its Id_Em to find the emitter it is attached
            // to.
            Index = aEmetteur.Index;

            m_IdBoucheConduit = aEmetteur.IdBoucheConduit;
            m_IsConnectedToBoucheConduit = aEmetteur.IsConnectedToBoucheConduit;
        }
    }

    internal class COMETH_Emetteur_Chaud : COMETH_Emetteur
    {
        public COMETH_Emetteur_Chaud(ICOMETH_Emetteur aEmetteur, COMETH.Moteur.Bat.Groupe.ICOMETH_Groupe aGroupe) : base(aEmetteur, aGroupe)
        {
        }

        public COMETH_Emetteur_Chaud() : base()
        {
        }
    }

    /// <summary>
    /// Every aggregate except Rat_em weights each emitter by its Rat_eff, so the results are zero
    /// until Calcul_Rat_eff has run.
    /// </summary>
    internal class COMETH_Emetteur_Chaud_Collection : COMETH_Collection_Base<COMETH_Emetteur_Chaud>
    {
        public COMETH_Emetteur_Chaud_Collection() : base()
        { }
        /// <summary>
        /// Share-weighted blend, for example values 1 and 3 with shares 0.25 and 0.75 give 0.25 +
        /// 2.25 = 2.5. An empty collection returns 0.
        /// </summary>
        public double Delta_Temp_vs
        {
            get
            {
                double lResult = 0;

                foreach (COMETH_Emetteur_Chaud aEmetteur in this)
                    lResult += aEmetteur.Dela_Temp_vs * aEmetteur.Rat_eff;

                return lResult;
            }
        }

        public double Delta_Temp_vt
        {
            get
            {
                double lResult = 0;

                foreach (COMETH_Emetteur_Chaud aEmetteur in this)
                    lResult += aEmetteur.Dela_Temp_vt * aEmetteur.Rat_eff;

                return lResult;
            }
        }

        public double Delta_presence_eq_ch
        {
            get
            {
                double lResult = 0;

                foreach (COMETH_Emetteur_Chaud aEmetteur in this)
                    lResult += aEmetteur.Dela_presence_ch * aEmetteur.Rat_eff;

                return lResult;
            }
        }

        public double Pem_conv
        {
            get
            {
                double lResult = 0;

                foreach (COMETH_Emetteur_Chaud aEmetteur in this)
                    lResult += aEmetteur.Pem_conv * aEmetteur.Rat_eff;

                return lResult;
            }
        }

        public double Psd
        {
            get
            {
                double lResult = 0;

                foreach (COMETH_Emetteur_Chaud aEmetteur in this)
                    lResult += aEmetteur.Psd * aEmetteur.Rat_eff;

                return lResult;
            }
        }

        /// <summary>
        /// Unlike the other aggregates, this is a plain sum of Rat_em with no Rat_eff weighting.
        /// </summary>
        public double Rat_em
        {
            get
            {
                double lResult = 0;

                foreach (COMETH_Emetteur_Chaud aEmetteur in this)
                    lResult += aEmetteur.Rat_em;

                return lResult;
            }
        }
        /// <summary>
        /// Normalises Cem×Rat_em over the collection, for example (1×0.5, 2×0.75) = (0.5, 1.5) over
        /// a total of 2 gives shares 0.25 and 0.75, which sum to 1. If the total is 0, the double
        /// division gives NaN or infinity without throwing.
        /// </summary>
        public void Calcul_Rat_eff()
        {
            double lDenominateur = 0;
            // The full total has to be known before any share is written, hence two passes.
            foreach (COMETH_Emetteur_Chaud aEmetteur in this)
                lDenominateur += aEmetteur.Cem * aEmetteur.Rat_em;

            foreach (COMETH_Emetteur_Chaud aEmetteur in this)
                aEmetteur.Rat_eff = aEmetteur.Cem * aEmetteur.Rat_em / lDenominateur;
        }

        /// <summary>
        /// Splits the group power and grosses each part up for Per_dos, for example share 0.25,
        /// aPsys 1000 and Per_dos 0.2 give 250 / 0.8 = 312.5. Per_dos equal to 1 divides by zero.
        /// </summary>
        public void Puis_Req_Emet(double aPsys)
        {
            foreach (COMETH_Emetteur_Chaud t in this)
            {
                t.Psys = (t.Rat_eff * aPsys) / (1 - t.Per_dos);
            }
        }

        /// <summary>
        /// Splits the group area by share alone, with no Per_dos adjustment.
        /// </summary>
        public void Sur_Effe_Emet(double aAgr)
        {
            foreach (COMETH_Emetteur_Chaud t in this)
            {
                t.A_eff = t.Rat_eff * aAgr;
            }
        }
        /// <summary>
        /// Exceeds the aPsys given to Puis_Req_Emet whenever any Per_dos is positive; a single
        /// emitter with Per_dos 0.2 and aPsys 1000 gives 1250.
        /// </summary>
        public double Puis_Req_Emet_Total()
        {
            double lResult = 0;
            foreach (COMETH_Emetteur_Chaud t in this)
            {
                lResult += t.Psys;
            }
            return lResult;
        }
    }

    /// <summary>
    /// Cold emitter; Is_Fan_Connected is set to true by the COMETH_Ventilateur_Local constructor
    /// whose Id_Em matches this Index.
    /// </summary>
    internal class COMETH_Emetteur_Froid : COMETH_Emetteur, IMoteur_Emetteur_Froid
    {
        private bool m_Is_Fan_Connected = false;

        public COMETH_Emetteur_Froid(ICOMETH_Emetteur aEmetteur, COMETH.Moteur.Bat.Groupe.ICOMETH_Groupe aGroupe) : base(aEmetteur, aGroupe)
        {
        }

        public COMETH_Emetteur_Froid() : base()
        {
        }

        public bool Is_Fan_Connected { get => m_Is_Fan_Connected; set => m_Is_Fan_Connected = value; }
    }

    /// <summary>
    /// Same share logic as the heat collection, without the presence aggregate.
    /// </summary>
    internal class COMETH_Emetteur_Froid_Collection : COMETH_Collection_Base<COMETH_Emetteur_Froid>
    {
        public COMETH_Emetteur_Froid_Collection() : base()
        { }

        public double Delta_Temp_vs
        {
            get
            {
                double lResult = 0;

                foreach (COMETH_Emetteur_Froid aEmetteur in this)
                    lResult += aEmetteur.Dela_Temp_vs * aEmetteur.Rat_eff;

                return lResult;
            }
        }

        public double Delta_Temp_vt
        {
            get
            {
                double lResult = 0;

                foreach (COMETH_Emetteur_Froid aEmetteur in this)
                    lResult += aEmetteur.Dela_Temp_vt * aEmetteur.Rat_eff;

                return lResult;
            }
        }

        public double Pem_conv
        {
            get
            {
                double lResult = 0;

                foreach (COMETH_Emetteur_Froid aEmetteur in this)
                    lResult += aEmetteur.Pem_conv * aEmetteur.Rat_eff;

                return lResult;
            }
        }

        public double Psd
        {
            get
            {
                double lResult = 0;

                foreach (COMETH_Emetteur_Froid aEmetteur in this)
                    lResult += aEmetteur.Psd * aEmetteur.Rat_eff;

                return lResult;
            }
        }

        /// <summary>
        /// Plain sum, not weighted by Rat_eff.
        /// </summary>
        public double Rat_em
        {
            get
            {
                double lResult = 0;

                foreach (COMETH_Emetteur_Froid aEmetteur in this)
                    lResult += aEmetteur.Rat_em;

                return lResult;
            }
        }
        /// <summary>
        /// Same two-pass normalisation of Cem×Rat_em as the heat collection; a zero total gives NaN
        /// or infinity shares.
        /// </summary>
        public void Calcul_Rat_eff()
        {
            double lDenominateur = 0;
            foreach (COMETH_Emetteur_Froid aEmetteur in this)
                lDenominateur += aEmetteur.Cem * aEmetteur.Rat_em;

            foreach (COMETH_Emetteur_Froid aEmetteur in this)
                aEmetteur.Rat_eff = aEmetteur.Cem * aEmetteur.Rat_em / lDenominateur;
        }

        /// <summary>
        /// Share of aPsys divided by (1 − Per_dos) for each emitter; Calcul_Rat_eff must have run.
        /// </summary>
        public void Puis_Req_Emet(double aPsys)
        {
            foreach (COMETH_Emetteur_Froid t in this)
            {
                t.Psys = (t.Rat_eff * aPsys) / (1 - t.Per_dos);
            }
        }

        public void Sur_Effe_Emet(double aAgr)
        {
            foreach (COMETH_Emetteur_Froid t in this)
            {
                t.A_eff = t.Rat_eff * aAgr;
            }
        }
        /// <summary>
        /// Sum of the Psys values last written by Puis_Req_Emet.
        /// </summary>
        public double Puis_Req_Emet_Total()
        {
            double lResult = 0;
            foreach (COMETH_Emetteur_Froid t in this)
            {
                lResult += t.Psys;
            }
            return lResult;
        }
    }
}
