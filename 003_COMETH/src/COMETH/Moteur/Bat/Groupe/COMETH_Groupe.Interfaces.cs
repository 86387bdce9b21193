/*
 * Declares ICOMETH_Groupe, the contract through which a group is read: scalar values, per-group
 * arrays, single attached objects, and enumerators over attached components such as linears,
 * opaque walls, emitters, air inlets, bays, lighting and air movers. Most members are read-only.
 * The occupancy and vacancy arrays, Iheberge, Tic_Start, Tic_End, Httf, Pocc, the climate flags,
 * Pderog and the air temperature bounds can also be set, so callers can write results back.
 * Component collections are handed out as IEnumerator, so each consumer steps through them with
 * MoveNext rather than foreach.
 */
using COMETH.Data.Entree.Bat.Data_Paroi_Opaque;
using COMETH.Moteur.Bat.Baie;
using COMETH.Moteur.Bat.Inertie;
using COMETH.Moteur.Bat.Lineaire;
using COMETH.Moteur.Bat.Zone;
using COMETH.Moteur.Ecl.Eclairage;
using COMETH.Moteur.Ein.Apport_Interne;
using COMETH.Moteur.Ein.Relance;
using COMETH.Moteur.Ein.Saisons;
using COMETH.Moteur.Emi.Emetteur;
using COMETH.Moteur.Emi.Emetteur_ECS;
using COMETH.Moteur.Ven.Aeration;
using COMETH.Moteur.Ven.Bouche_Conduit;
using COMETH.Moteur.Ven.Entree_Air;
using COMETH.Moteur.Ven.Grille;
using COMETH.Moteur.Ven.Permeabilite;
using RE2020.Extensions;
using System.Collections.Generic;

namespace COMETH.Moteur.Bat.Groupe
{
  /// <summary>
  /// Extends IObjetBase, so any group can also be passed wherever an IObjetBase is expected.
  /// </summary>
  public interface ICOMETH_Groupe : IObjetBase
  {
    double V { get; }
    double S_H2O_eq { get; }
    double RatGr { get; }
    double Fsa { get; }
    double Agr { get; }

    double[] Temp_Cons_Fr { get; }
    double[] Temp_Cons_Ch { get; }
    double[] Ind_occ { get; set; }
    double[] Ind_occ_gpm { get; set; }
    double[] Ind_vac { get; set; }
    double[] Ind_Ecl { get; }

    double At { get; }
    double Af { get; }
    bool Is_Hall { get; }
    bool Delta_trav_surv { get; }

    int Iheberge { get; set; }
    int Tic_Start { get; set; }
    int Tic_End { get; set; }
    double Httf { get; set; }
    double Pocc { get; set; }
    bool Is_Climatise { get; set; }
    bool Is_ClimFictive { get; set; }
    double Pderog { get; set; }

    /// <summary>
    /// IndChaud and IndFroid are float arrays, while the other per-group arrays are double, so
    /// mixing them needs an explicit conversion.
    /// </summary>
    float[] IndChaud { get; }
    float[] IndFroid { get; }
    double R { get; }

    /// <summary>
    /// An IEnumerator cannot be used directly in foreach; MoveNext must return true before the
    /// first Current is read.
    /// </summary>
    IEnumerator<ICOMETH_Lineaire> ILineaire_iterator { get; }
    IEnumerator<COMETH_Data_Paroi_Opaque> IParoi_Opaque_iterator { get; }
    IEnumerator<ICOMETH_Apport_Interne> IApport_interne_iterator { get; }
    /// <summary>
    /// IInertie, ISaison and IRelance are single objects rather than enumerators, so from the
    /// caller's view each group has exactly one of each.
    /// </summary>
    ICOMETH_Inertie IInertie { get; }
    ICOMETH_Saison_Groupe ISaison { get; }
    IEnumerator<ICOMETH_Emetteur> IEmetteur_chaud_iterator { get; }
    IEnumerator<ICOMETH_Emetteur> IEmetteur_froid_iterator { get; }
    IEnumerator<ICOMETH_Ventilateur_Local> IVentilateur_Local_iterator { get; }
    IEnumerator<ICOMETH_Emetteur_ECS> IEmetteur_ECS_iterator { get; }

    IEnumerator<ICOMETH_Entree_Air> IEntree_Air_iterator { get; }
    IEnumerator<ICOMETH_Permeabilite> IPermeabilite_iterator { get; }
    IEnumerator<ICOMETH_Grille> IGrille_iterator { get; }
    IEnumerator<ICOMETH_Eclairage> IEclairage_iterator { get; }
    IEnumerator<ICOMETH_Baie> IBaie_iterator { get; }
    ICOMETH_Relance IRelance { get; }


    IEnumerator<ICOMETH_Base_Bouche_Conduit> IBouche_Conduit_iterator { get; }
    IEnumerator<ICOMETH_Aeration> IAeration_Iterator { get; }
    IEnumerator<ICOMETH_Brasseur_Air> IBrasseur_Air_iterator { get; }

    ICOMETH_Data_Emission_Rafraichissement_Direct Em_Raf_Direct { get; }
    double TempAirMax { get; set; }
    double TempAirMin { get; set; }
  }

}
