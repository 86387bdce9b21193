/*
 * Holds the inputs of a hybrid generator without storage as a flat set of fields, most of them in
 * _Ch and _Fr pairs. The fields cover certified-data status, the COP or EER and absorbed-power
 * matrices with their pivot values, temperature limits, compressor mode, continuous-operation
 * limits and Taux. Unlike the service classes, it derives directly from COMETH_Data_Generateur and
 * its constructor does no set-up.
 */
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Chauffage;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique.Refroidissement;
using RE2020.Entree;
using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique
{
    public class COMETH_Data_Generateur_Thermodynamique_Hybride_Sans_Stockage : COMETH_Data_Generateur
    {
        #region Objet Thermo

        private COMETH_Data_Generateur_Thermodynamique_Elec_Reversible m_Generateur_Thermo_Reversible;
        private COMETH_Data_Generateur_Thermodynamique_Elec_Chauffage m_Generateur_Thermo_Chauffage;
        private COMETH_Data_Generateur_Thermodynamique_Elec_Refroidissement m_Generateur_Thermo_Refroidissement;

        E_Temperatures_Aval_Air_Eau_Ch m_Theta_Aval_Air_Eau_Ch;
        E_Temperatures_Aval_Air_Eau_Ch m_Theta_Aval_Air_Eau_Fr;
        E_Temperatures_Amont_Air_Eau_Ch m_Theta_Amont_Air_Eau_Ch;
        E_Temperatures_Amont_Air_Eau_Ch m_Theta_Amont_Air_Eau_Fr;


        /// <summary>
        /// These are public fields without validation: callers set each _Ch and _Fr value on its
        /// own, and nothing here keeps the pairs consistent.
        /// </summary>
        public E_Existe_Valeur_Certifiee Statut_Donnee_Ch;
        public E_Existe_Valeur_Certifiee Statut_Donnee_Fr;


        public double[,] m_COR_Ch;
        public double[,] COP;
        public double[,] Pabs_Ch;
        public RT_Valeur_Declaree_Defaut Statut_Val_Pivot_Ch;
        public double Val_COP;
        public double Val_Pabs_Ch;


        public double[,] m_COR_Fr;
        public double[,] EER;
        public double[,] Pabs_Fr;
        public RT_Valeur_Declaree_Defaut Statut_Val_Pivot_Fr;
        public double Val_COP_Fr;
        public double Val_Pabs_Fr;




        public E_Lim_T Lim_Theta_Ch;
        public E_Lim_T Lim_Theta_Fr;


        public double m_Theta_Max_Av_Ch;
        public double m_Theta_Max_Av_Fr;
        public double m_Theta_Min_Am_Ch;
        public double m_Theta_Min_Am_Fr;


        public RT_Valeur_Declaree_Defaut m_Statut_Fonct_Fart_Ch;
        public RT_Valeur_Declaree_Defaut m_Statut_Fonct_Part_Fr;



        public E_Fonctionnement_Compresseur Fonctionnement_Compresseur_Ch;
        public E_Fonctionnement_Compresseur Fonctionnement_Compresseur_Fr;

        public E_Valeur_Certifie_Justifiee_Defaut Statut_Fonctionnement_Continu_Ch;
        public E_Valeur_Certifie_Justifiee_Defaut Statut_Fonctionnement_Continu_Fr;

        public double CCP_LRcontmin_Ch;
        public double CCP_LRcontmin_Fr;
        public double LRcontmin_Ch;
        public double LRcontmin_Fr;


        public E_Valeur_Certifie_Justifiee_Defaut Statut_Taux_Ch;
        public E_Valeur_Certifie_Justifiee_Defaut Statut_Taux_Fr;
        public double Taux_Ch;
        public double Taux_Fr;
        #endregion Objet Thermo

    

        #region Constructor

        /// <summary>
        /// Empty, so matrices and generator references stay null, numbers start at 0 and enums
        /// start at their default until filled. Unlike the service classes, it creates no child
        /// generators and sets neither Id_Fou_Gen nor Id_En_Gen.
        /// </summary>
        public COMETH_Data_Generateur_Thermodynamique_Hybride_Sans_Stockage() { }
       

        #endregion
    }
}
