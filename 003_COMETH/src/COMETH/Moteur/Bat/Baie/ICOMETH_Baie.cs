/*
 * Engine-side contract for a bay, extending IObjetBase and implemented by COMETH_Data_Baie.
 * Geometry, thermal and solar values are settable. Protections are exposed only through an
 * enumerator and opening management through a read-only view, so engine code cannot replace them
 * through this interface.
 */
#region "Importations"
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Numerics;
using COMETH.Moteur.Bat.Baie.Gestion;
using COMETH.Moteur.Bat.Protection_Solaire;
using COMETH.Moteur.Eex.Masque;
using COMETH.Moteur.Eex.Meteo;
using RE2020.Extensions;
using COMETH.Moteur.Bat.Gestion_Ouverture;
#endregion

namespace COMETH.Moteur.Bat.Baie
{
    public interface ICOMETH_Baie : IObjetBase
    {
        #region parametres
     
        double Ab { get; set; }
        int Id_Ori { get; set; }
        int[] Id_Mas { get; set; }

        double Sw1_sp_annee { get; set; }
        double Sw2_sp_annee { get; set; }
        double Sw3_sp_annee { get; set; }

        double Sw1_sp_ete { get; set; }
        double Sw2_sp_ete { get; set; }
        double Sw3_sp_ete { get; set; }

        double Flf { get; set; }
        double Tli_sp { get; set; }
        double Tlid_sp { get; set; }

        double Uap_Vert { get; set; }
        double Usp_Vert { get; set; }
        double Uap_Horiz { get; set; }
        double Usp_Horiz { get; set; }

        double Bb { get; set; }
        int Id_Gestion_Auto_PM { get; set; }
        double Taux_Pass_Air_P { get; set; }
        bool PM2 { get; set; }
        double Rouv_Max { get; set; }
        bool Prot_Ext { get; set; }
        double[][] Cpr { get; set; }
        int Id_Et { get; set; }
        E_Type_volume Type_volume { get; set; }

        E_Type_Baie Type_Baie { get; set; }
        /// <summary>
        /// The implementation in COMETH_Data_Baie returns null when its protection collection is
        /// null and a fresh snapshot enumerator otherwise.
        /// </summary>
        IEnumerator<ICOMETH_Protection_Mobile> IProtection_Mobile_iterator { get; }
        /// <summary>
        /// Members of ICOMETH_Gestion_Ouverture are get-only, so settings are read, not changed,
        /// through this property.
        /// </summary>
        ICOMETH_Gestion_Ouverture IGestion_Ouverture { get; }
        #endregion

    }
}
