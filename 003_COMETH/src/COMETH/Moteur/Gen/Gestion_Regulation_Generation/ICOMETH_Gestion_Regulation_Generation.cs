/*
 * Declares the contract through which a generation regulation object exposes its identifiers,
 * Type_Gest_Ch and Type_Gest_Fr management types, Theta_Wm temperatures and linked equipment, plus
 * a small internal ICOMETH_Ambiance contract. All scalar members are read-write. Linked
 * generators, Intergroupe and CTA distributions and upstream sources are reachable only as
 * enumerators, so callers walk them forward and cannot add or remove items through this contract.
 * The Chaud intergroup distributions are the only group also exposed as a concrete collection.
 */
using COMETH.Data.Entree.Gen;
using COMETH.Moteur.Bat.RC;
using System.Collections.Generic;

using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions.Interfaces_Extension.Enums;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using RE2020.Extensions.Distribution_Intergroupe_ECS;

namespace COMETH.Moteur.Gen.Gestion_Regulation_Generation
{
    /// <summary>
    /// Exposes a single read-only Theta_amb value and is internal, unlike the public regulation
    /// contract below.
    /// </summary>
    internal interface ICOMETH_Ambiance
    {
        double Theta_amb { get; }
    }

    public interface ICOMETH_Gestion_Regulation_Generation : RE2020.Extensions.IObjetBase
    {
        /// <summary>
        /// Pos_Gen, Id_Bat, the Idraccord values and Id_Et are plain settable ints; nothing in the
        /// contract checks that they refer to existing objects.
        /// </summary>
        int Pos_Gen { get; set; }
        int Id_Bat { get; set; }
        RE2020.Extensions.E_Type_Gestion_Chaud Type_Gest_Ch { get; set; }
        RE2020.Extensions.E_Type_Gestion_Froid Type_Gest_Fr { get; set; }
        double Theta_Wm_Ch { get; set; }
        double Theta_Wm_Fr { get; set; }
        double Theta_Wm_Ecs { get; set; }
        int Idraccord_Reseau_Gen { get; set; }
        RE2020.Extensions.E_Type_Priorite Type_Priorite { get; set; }
        int Idraccord_Gnr { get; set; }
        int Nbasculement { get; set; }
        int Id_Et { get; set; }

        /// <summary>
        /// These properties return IEnumerator, not IEnumerable, so foreach cannot take them
        /// directly: call MoveNext, and use Current only after it returns true. Whether each read
        /// yields a fresh enumerator depends on the implementation.
        /// </summary>
        IEnumerator<RE2020.Extensions.ICOMETH_Data_Generateur> IGenerateur_iterator { get; }
        IEnumerator<ICOMETH_Data_Distribution_Intergroupe_ECS> IDist_Primaire_ECS_iterator { get; }
        IEnumerator<ICOMETH_Data_Distribution_Intergroupe_Chaud> IDist_Primaire_Chaud_iterator { get; }
        IEnumerator<COMETH.Moteur.Dis.Distribution_Intergroupe.ICOMETH_Distribution_Intergroupe_Froid> IDist_Primaire_Froid_iterator { get; }
        IEnumerator<COMETH.Moteur.Dis.Distribution_CTA.ICOMETH_Distribution_CTA_Chaud> IDist_CTA_Chaud_iterator { get; }
        IEnumerator<COMETH.Moteur.Dis.Distribution_CTA.ICOMETH_Distribution_CTA_Froid> IDist_CTA_Froid_iterator { get; }
        IEnumerator<RE2020.Extensions.ICOMETH_Data_Source_Amont> ISource_Amont_iterator { get; }
        /// <summary>
        /// Chaud distributions appear twice, once as the enumerator of
        /// ICOMETH_Data_Distribution_Intergroupe_Chaud above and once as this
        /// COMETH_Data_Distribution_Intergroupe_Chaud_Collection.
        /// </summary>
        COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe.COMETH_Data_Distribution_Intergroupe_Chaud_Collection Dist_Primaire_Chaud_Collection { get; }
    }
}
