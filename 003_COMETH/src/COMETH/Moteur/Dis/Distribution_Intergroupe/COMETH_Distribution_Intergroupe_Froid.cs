/*
 * Cooling version of the intergroup loop. It mirrors the heating loop but reads from a cooling
 * regulation object and keeps only the negative part of each temperature difference, so losses are
 * zero or negative. These losses are added to the requested demand. The alternate constructor
 * marks the loop as a cooling loop. Init must run before Run to prepare the regulation object and
 * bind the network calculation, and the hourly handler records departure and return temperatures.
 */
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe;
using COMETH.Data.Sortie.Dis.Data_Distribution;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Intergroupe;
using RE2020.Extensions;
using Enums = RE2020.Extensions.Enums;
using RE2020.Extensions.Distribution_Intergroupe;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using System;
using System.Linq;

namespace COMETH.Moteur.Dis.Distribution_Intergroupe
{
    class COMETH_Distribution_Intergroupe_Froid : COMETH_Distribution_Intergroupe
    {
        public COMETH_Distribution_Intergroupe_Froid(COMETH_Data_Distribution_Intergroupe_Froid aDist_Primaire_Froid, COMETH_Data_Sortie_Distribution_Intergroupe aData_Sortie_Distribution_Intergroupe) : base(aDist_Primaire_Froid as ICOMETH_Distribution_Intergroupe, aData_Sortie_Distribution_Intergroupe)
        {
        }
        public COMETH_Distribution_Intergroupe_Froid(Enums.RT_Type_2nd aType_Reseau_Distribution, COMETH_Data_Sortie_Distribution_Intergroupe aData_Sortie_Distribution_Intergroupe, Int32 anId) : base(aType_Reseau_Distribution, aData_Sortie_Distribution_Intergroupe, anId)
        {
            // The input-data constructor takes this value from the data instead.
            m_Fonction_Prim = E_Fonction_Prim.FROID;
        }

        /// <summary>
        /// Must be set before Init or Run. It is declared with the concrete type, so no cast is
        /// involved.
        /// </summary>
        COMETH_Gestion_Regulation_Intergroupe_Froid m_Ges_Reg_Primaire_Froid;
        public COMETH_Gestion_Regulation_Intergroupe_Froid Ges_Reg_Primaire_Froid { get => m_Ges_Reg_Primaire_Froid; set => m_Ges_Reg_Primaire_Froid = value; }

        public override void Init()
        {
            m_Ges_Reg_Primaire_Froid.Init();
            if (m_Type_Prim == Enums.RT_Type_2nd.RESEAU_FICTIF)
            {
                m_Calcul_Reseau = m_Ges_Reg_Primaire_Froid.Calcul_Reseau_Fictif;
            }
            else
            {
                m_Calcul_Reseau = m_Ges_Reg_Primaire_Froid.Calcul_Reseau_Hydraulique;
            }
        }

        protected override void Calcul_Pertes()
        {
            // Récupération des résultats du calcul circuit
            m_Theta_dep = m_Ges_Reg_Primaire_Froid.Theta_Depart;
            m_Theta_ret = m_Ges_Reg_Primaire_Froid.Theta_Retour;
            m_qv = m_Ges_Reg_Primaire_Froid.qv_eff;
            m_Theta_moy = (m_Theta_dep + m_Theta_ret) / 2;

            //Calcul des pertes
            m_Theta_Vc = 20;
            // Min keeps only water colder than 20 °C: 7 °C out and 12 °C back give a mean of 9.5
            // °C and a factor of -10.5. Water above 20 °C gives zero.
            m_Phi_Pertes_Vc = m_Ges_Reg_Primaire_Froid.Mod_pertes
                * m_Umoyen_Vc_Prim
                * m_Lvc_Prim
                * Math.Min(0, (m_Theta_moy - m_Theta_Vc));

            // Same weighting as the heating loop. With m_Bprim at 1 it is the outdoor temperature,
            // and the factor is zero when the water is warmer than outside.
            m_Theta_Hvc = m_Bprim * Climat.Theta_ext.Valeur + (1 - m_Bprim) * m_Theta_Vc;
            m_Phi_Pertes_Hvc = m_Ges_Reg_Primaire_Froid.Mod_pertes
                * m_Umoyen_Hvc_Prim
                * m_Lhvc_Prim
                * m_Bprim
                * Math.Min(0, (m_Theta_moy - m_Theta_Hvc));
        }
        /// <summary>
        /// Pump electricity is set before the base call, which multiplies it by m_Pcirc_Vc.
        /// </summary>
        protected override void Calcul_Consommation_Auxiliaire()
        {
            //Calcul de la consommation électrique du circuit primaire
            m_Waux = m_Ges_Reg_Primaire_Froid.Mod_circ * m_Pcirc_Prim;

            base.Calcul_Consommation_Auxiliaire();
        }

        protected override void Calcul_Besoin_Energie()
        {
            // Losses here are zero or negative, so adding them lowers the total below the
            // requested demand.
            m_Phi_Sys_Prim = m_Ges_Reg_Primaire_Froid.Phi_ds_req + m_Phi_Pertes_Vc + m_Phi_Pertes_Hvc;
        }

        protected override void Calcul_Energies_Pertes_Avec_Reseau()
        {
            base.Calcul_Energies_Pertes_Avec_Reseau();
        }
        protected override void Calcul_Energies_Pertes_Sans_Reseau()
        {
            // With no network the demand passes through, and the base clears the Vc loss and
            // auxiliaries.
            m_Phi_Sys_Prim = m_Ges_Reg_Primaire_Froid.Phi_ds_req;
            base.Calcul_Energies_Pertes_Sans_Reseau();
        }

        protected override void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            base.Injecte_Data_Sortie(sender, e);
            Int32 lTick = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Distribution_Intergroupe.O_Theta_Depart[lTick] = m_Ges_Reg_Primaire_Froid.Theta_Depart;
            m_Data_Sortie_Distribution_Intergroupe.O_Theta_Retour[lTick] = m_Ges_Reg_Primaire_Froid.Theta_Retour;
        }
    }
}
