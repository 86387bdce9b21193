/*
 * Declares ICOMETH_Zone, an IObjetBase with settable geometry, Is_Traversant and usage values. It
 * also provides enumerators over its ICOMETH_Groupe members, ventilation components and Puits
 * components, plus a read-only Hall group and Typologie.
 */
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Ven.Puits_Climatique;
using COMETH.Moteur.Ven.Ventilation_Naturelle_Hybride;
using COMETH.Typologie;
using COMETH.Data.Entree.Ven.Data_Puits_Hydraulique;
using RE2020.Extensions;
using System.Collections.Generic;

namespace COMETH.Moteur.Bat.Zone
{
  public interface ICOMETH_Zone : IObjetBase
  {
    bool Is_Traversant { get; set; }
    double Hauteur_Zone { get; set; }
    double Af_zone { get; set; }
    double At_zone { get; set; }
    double Azone { get; set; }
    RT_Usage Usage { get; set; }

    IEnumerator<ICOMETH_Groupe> IGroupe_iterator { get; }
    IEnumerator<ICOMETH_Data_Ventilation_Mecanique> IVentilation_Mecanique_Iterator { get; }

    IEnumerator<ICOMETH_Ventilation_Naturelle_Hybride> IVentilation_Naturelle_Hybride_Iterator { get; }
    IEnumerator<ICOMETH_Puits_Climatique> IPuits_Climatique_Iterator { get; }
    IEnumerator<COMETH_Data_Puits_Hydraulique> IPuits_Hydraulique_Iterator { get; }
    /// <summary>
    /// Hall has the same ICOMETH_Groupe type that IGroupe_iterator yields, and each group reports
    /// whether it is one through Is_Hall.
    /// </summary>
    ICOMETH_Groupe Hall { get; }
    Typologie_Base Typologie { get; }
  }
}
