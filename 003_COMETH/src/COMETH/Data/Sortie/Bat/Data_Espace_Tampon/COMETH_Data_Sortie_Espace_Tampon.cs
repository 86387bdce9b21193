using System.Xml.Serialization;
using GARTARA_Data;

namespace COMETH.Data.Sortie.Bat.Data_Espace_Tampon
{
    /// <summary>
    /// Classe contenant les données de sortie pour l'espace tampon
    /// </summary>
    public class COMETH_Data_Sortie_Espace_Tampon : COMETH_Data_Objet_Base
    {
        #region Déclarations de variables privées

        /// <summary>
        /// Backing fields for the buffer space outputs, with one value per simulation step. All
        /// eight are allocated together so they share one length.
        /// </summary>
        private double[] m_O_b_therm;
        private double[] m_O_b_solaire;
        private double[] m_O_b_ecl;
        private double[] m_O_Theta;
        private double[] m_O_H_th_int_eq;
        private double[] m_O_H_th_ext;
        private double[] m_O_Fs_et;
        private double[] m_O_Qv_et_ent;

        #endregion

        /// <summary>
        /// Méthode de COMETH_Data_Sortie_Epace_Tampon
        /// </summary>
        public COMETH_Data_Sortie_Espace_Tampon()
            : base()
        {
            // Initalisation des objets non générés
            int duree = Cadenceur.Duree_Simul.Valeur;
            // The allocation order does not matter. What matters is that every vector gets length
            // duree, read from Cadenceur at construction. Zero gives empty arrays, and a negative
            // value throws OverflowException.
            m_O_b_therm = new double[duree];
            m_O_b_solaire = new double[duree];
            m_O_b_ecl = new double[duree];
            m_O_Theta = new double[duree];
            m_O_H_th_int_eq = new double[duree];
            m_O_H_th_ext = new double[duree];
            m_O_Fs_et = new double[duree];
            m_O_Qv_et_ent = new double[duree];
        }

        #region Propriétés

        /// <summary>
        /// Coefficient de reduction des déperditions thermiques dû à la présence de l'expace tampon
        /// </summary>
        [GARTARA_Data_Property(Title = "Coefficient de réduction des déperditions thermiques dû à la présence de l’espace tampon", Unit = "-")]
        public double[] O_b_therm
        {
            // b_therm, b_solaire and b_ecl are dimensionless reduction factors per step. As its
            // title states, b_ecl concerns only glazed bays.
            get { return this.m_O_b_therm; }
            set { this.m_O_b_therm = value; }
        }


        /// <summary>
        /// Coefficient de reduction des flux solaires dû à la présence de l'expace tampon
        /// </summary>
        [GARTARA_Data_Property(Title = "Coefficient de réduction des flux solaires dû à la présence de l’espace tampon", Unit = "-")]
        public double[] O_b_solaire
        {
            get { return this.m_O_b_solaire; }
            set { this.m_O_b_solaire = value; }
        }

        /// <summary>
        /// Coefficient de reduction de l'éclairement dû à la présence de l'expace tampon
        /// </summary>
        [GARTARA_Data_Property(Title = "Coefficient de réduction de l’éclairement dû à la présence de l’espace tampon (concerne uniquement les baies vitrées)", Unit = "-")]
        public double[] O_b_ecl
        {
            get { return this.m_O_b_ecl; }
            set { this.m_O_b_ecl = value; }
        }

        /// <summary>
        /// Température d'air dans l'espace tampon
        /// </summary>
        [GARTARA_Data_Property(Title = "Température d’air dans l’espace tampon", Unit = "°C")]
        public double[] O_Theta
        {
            get { return this.m_O_Theta; }
            set { this.m_O_Theta = value; }
        }

        /// <summary>
        /// Coefficient d'échange thermique avec le volume chauffé équivalent
        /// </summary>
        [GARTARA_Data_Property(Title = "Coefficient d’échange thermique avec le volume chauffé équivalent", Unit = "W/K")]
        public double[] O_H_th_int_eq
        {
            get { return this.m_O_H_th_int_eq; }
            set { this.m_O_H_th_int_eq = value; }
        }

        /// <summary>
        /// Coefficient de transmission thermique global de l'espace tampon
        /// </summary>
        [GARTARA_Data_Property(Title = "Coefficient de transmission thermique global de l’espace tampon vers l’extérieur", Unit = "W/K")]
        public double[] O_H_th_ext
        {
            // O_H_th_int_eq and O_H_th_ext are conductances in W/K, so a heat flow is the
            // conductance times a temperature difference. For example, 50 W/K across 10 K gives
            // 500 W.
            get { return this.m_O_H_th_ext; }
            set { this.m_O_H_th_ext = value; }
        }

        /// <summary>
        /// Flux de chaleur total transmis au travers des parois extérieures
        /// </summary>
        [GARTARA_Data_Property(Title = "Flux de chaleur total transmis au travers des parois extérieures à l’espace tampon", Unit = "W")]
        public double[] O_Fs_et
        {
            get { return this.m_O_Fs_et; }
            set { this.m_O_Fs_et = value; }
        }


        /// <summary>
        /// Débit volumique d'air qui est entré dans l'espace tampon 
        /// </summary>
        [GARTARA_Data_Property(Title = "Débit volumique entrant dans l’espace tampon (venant de l’extérieur)", Unit = "m3/s")]
        public double[] O_Qv_et_ent
        {
            // This flow is per second, not per hour. For example, 0.01 m3/s equals 36 m3 per hour.
            get { return this.m_O_Qv_et_ent; }
            set { this.m_O_Qv_et_ent = value; }
        }
        #endregion
    }
}
