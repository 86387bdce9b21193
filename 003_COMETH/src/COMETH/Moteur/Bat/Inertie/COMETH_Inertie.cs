/*
 * Holds a set of inertia coefficients taken from an ICOMETH_Inertie source. The constructor calls
 * Copy, which copies some values as they are and bounds the others against those already copied,
 * so that Cmq <= Cms <= Cma and Ama <= Ams <= Amq hold afterwards. The public setters do not
 * re-apply these bounds.
 */
namespace COMETH.Moteur.Bat.Inertie
{
    using System;

    internal class COMETH_Inertie : COMETH_Objet
    {
        private double m_Amq;
        private double m_Cmq;
        
        
        /// <summary>
        /// Unlike the two private fields above, this field is protected, so derived classes can
        /// read and write it directly.
        /// </summary>
        protected double m_Cms;

        public COMETH_Inertie(ICOMETH_Inertie aInertie)
        {
            Copy(aInertie);
        }

        public double Amq
        {
            get
            {
                return this.m_Amq;
            }
            set
            {
                this.m_Amq = value;
            }
        }

        public double Cmq
        {
            get
            {
                return this.m_Cmq;
            }
            set
            {
                this.m_Cmq = value;
            }
        }

        public double Cms
        {
            get
            {
                return this.m_Cms;
            }
            set
            {
                this.m_Cms = value;
            }
        }



        public double Cma { get; set; }

        public double Ams { get; set;}

        public double Ama { get; set; }

        public int Nbj_seq { get; set; }

        private void Copy(ICOMETH_Inertie aInertie)
        {
            this.m_Amq = aInertie.Amq;
            this.m_Cmq = aInertie.Cmq;
            // Raises Cms to at least Cmq. For example, Cmq = 100 and a source Cms of 80 give m_Cms
            // = 100; a source Cma of 90 then also becomes 100 on the Cma line below.
            this.m_Cms = Math.Max(aInertie.Cms, this.m_Cmq);
            // Lowers Ams to at most Amq. Ama is then lowered to at most this bounded Ams, so Ama
            // <= Ams <= Amq.
            this.Ams = Math.Min(aInertie.Ams, this.m_Amq);
            this.Cma = Math.Max(aInertie.Cma, this.m_Cms);
            this.Ama = Math.Min(aInertie.Ama, this.Ams);
            this.Nbj_seq = aInertie.Nbj_seq;
        }
    }
}
