/*
 * Supplies the ambient temperature that generation equipment sees, in two ICOMETH_Ambiance forms
 * that share one regulation object. The interior form is fixed by the current season flags. The
 * exterior form blends the outdoor temperature with that same interior value. Both read
 * Saison_Generation on every get, so the result follows the season in force at the time of the
 * call.
 */
using COMETH.Moteur.Gen;

using COMETH;

using COMETH.Moteur.Ven;

using COMETH.Data.Sortie;
using COMETH.Moteur.Gen.Generateur;
using COMETH.Data.Sortie.Gen.Data_Source_Amont;
using RE2020.Extensions;


namespace COMETH.Moteur.Gen.Gestion_Regulation_Generation
{
    internal class COMETH_AmbianceExterieurePourGeneration
    :COMETH_Objet
    ,ICOMETH_Ambiance
    {
        private COMETH_Gestion_Regulation_Generation mGestionRegulationGeneration;
        public COMETH_AmbianceExterieurePourGeneration(COMETH_Gestion_Regulation_Generation aCOMETH_Gestion_Regulation_Generation)
        {
            mGestionRegulationGeneration = aCOMETH_Gestion_Regulation_Generation;
        }


        public double Theta_amb
        {
            get
            {
                 // In a heating-only season the outdoor temperature is blended with 20 °C, with
                 // B2nd as the outdoor weight. For example, B2nd 0.5 and outdoor 0 °C give 0.5*0 +
                 // 0.5*20 = 10 °C. B2nd 1 gives pure outdoor and B2nd 0 gives pure indoor.
                 if ((mGestionRegulationGeneration.Saison_Generation.Aut_eff_gen_ch == 1 && mGestionRegulationGeneration.Saison_Generation.Aut_eff_gen_fr == 0))
                 { 
                    m_Theta_Amb = mGestionRegulationGeneration.B2nd * Climat.Theta_ext.Valeur + (1 - mGestionRegulationGeneration.B2nd) * 20.0;
                    
                 }
                else if ((mGestionRegulationGeneration.Saison_Generation.Aut_eff_gen_ch == 0 && mGestionRegulationGeneration.Saison_Generation.Aut_eff_gen_fr == 1))
                {
                      m_Theta_Amb = mGestionRegulationGeneration.B2nd * Climat.Theta_ext.Valeur + (1 - mGestionRegulationGeneration.B2nd) * 26.0;
                }
                else
                {
                      // Any other flag pair, including both flags set or both clear, blends with
                      // (46-0)/2 = 23 °C. This is the same value the interior class uses for that
                      // case.
                      m_Theta_Amb = mGestionRegulationGeneration.B2nd * Climat.Theta_ext.Valeur + (1 - mGestionRegulationGeneration.B2nd) * ((46.0-0) / 2);
                }
                return m_Theta_Amb; 
            }
  
        }
        private double m_Theta_Amb;
    }

    internal class COMETH_AmbianceInterieurePourGeneration
    :COMETH_Objet
    ,ICOMETH_Ambiance
    {
        private COMETH_Gestion_Regulation_Generation mGestionRegulationGeneration;
        public COMETH_AmbianceInterieurePourGeneration(COMETH_Gestion_Regulation_Generation aCOMETH_Gestion_Regulation_Generation)
        {
            mGestionRegulationGeneration = aCOMETH_Gestion_Regulation_Generation;
        }

        public double Theta_amb
        {
            get
            {
         
                   // Uses the same season tests as the exterior class but returns the indoor
                   // reference directly. m_Theta_Amb only keeps the last value returned.
                   if (mGestionRegulationGeneration.Saison_Generation.Aut_eff_gen_ch == 1 && mGestionRegulationGeneration.Saison_Generation.Aut_eff_gen_fr == 0)
                   {
                       m_Theta_Amb = 20.0;
                   }
                   else if (mGestionRegulationGeneration.Saison_Generation.Aut_eff_gen_ch == 0 && mGestionRegulationGeneration.Saison_Generation.Aut_eff_gen_fr == 1)
                   {
                       m_Theta_Amb = 26.0;
                   }
                   else 
                   {
                       m_Theta_Amb = 23.0;
                   }

                return m_Theta_Amb; 
            }

        }
        private double m_Theta_Amb;
    }



}
