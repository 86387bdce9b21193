// Exemple : une maison de 100 m² (un bâtiment, une zone, un groupe, quatre murs, une toiture, deux baies)
// chauffée par un générateur électrique à effet Joule, simulée sur une année ; affiche quelques sommes annuelles.
using System;
using System.Linq;
using COMETH;
using COMETH.Data.Entree.Bat.Data_Baie;
using COMETH.Data.Entree.Bat.Data_Batiment;
using COMETH.Data.Entree.Bat.Data_Groupe;
using COMETH.Data.Entree.Bat.Data_Inertie;
using COMETH.Data.Entree.Bat.Data_Paroi_Opaque;
using COMETH.Data.Entree.Bat.Data_Zone;
using COMETH.Data.Entree.Data_Projet;
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe;
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe;
using COMETH.Data.Entree.Dis.Data_Gestion_Distribution_Groupe;
using COMETH.Data.Entree.Dis.Data_Gestion_Regulation_Distribution_Intergroupe;
using COMETH.Data.Entree.Eex.Data_Meteo;
using COMETH.Data.Entree.Ein.Data_Relance;
using COMETH.Data.Entree.Ein.Data_Saison;
using COMETH.Data.Entree.Emi.Data_Emetteur;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Entree.Ven.Data_Permeabilite;
using COMETH.Typologie;
using RE2020.Extensions;
using RE2020.Extensions.Enums;

// 8760 is 24 × 365, the hours of a non-leap year; every hourly series below is built with this
// length.
const int H = 8760;
// Heures and HeuresF fill all 8760 hours with one constant, so each setpoint and index below stays
// the same for the whole year.
double[] Heures(double v) => Enumerable.Repeat(v, H).ToArray();
float[] HeuresF(float v) => Enumerable.Repeat(v, H).ToArray();

COMETH_Data_Projet projet = new COMETH_Data_Projet { Simu = new COMETH_Data_Simu { Mode = E_Mode_de_calcul.CALCUL_REGLEMENTAIRE } };
projet.Ori_Alpha.AddRange(new double[] { 180, 270, 0, 90, 0 });   // nord, est, sud, ouest (azimut nul au sud, positif vers l'ouest), horizontale
// Ori_Beta pairs with Ori_Alpha by index: a tilt of 90 for the four vertical orientations, and 0
// for the fifth, which the roof uses through Id_Ori = 4.
projet.Ori_Beta.AddRange(new double[] { 90, 90, 90, 90, 0 });

// Ventilation and occupancy indices are 1 at every hour, and consumption of other equipment is
// zero.
Typologie_Base typologie = new Typologie_Base { IndVentZone = Enumerable.Repeat(1, H).ToArray(), Consommation_autres_equipements = Heures(0), IndOccZone = HeuresF(1) };
// An area of 100 and a height of 2.5 give the 250 set as the group's V below.
COMETH_Data_Zone zone = new COMETH_Data_Zone { Index = 1, Name = "Zone", Azone = 100, Hauteur_Zone = 2.5, Typologie = typologie };
// Heating is on at every hour (IndChaud 1) with a setpoint of 19 °C; the cooling setpoint of 28 °C
// is given, but IndFroid is 0 at every hour.
COMETH_Data_Groupe groupe = new COMETH_Data_Groupe
{
    Index = 1, Name = "Groupe", Agr = 100, At = 100, V = 250, RatGr = 1, TempAirMax = 50, TempAirMin = -20,
    Temp_Cons_Ch = Heures(19), Temp_Cons_Fr = Heures(28), Ind_occ = Heures(1), Ind_occ_gpm = Heures(1), Ind_vac = Heures(0), Ind_Ecl = Heures(0),
    IndChaud = HeuresF(1), IndFroid = HeuresF(0),
    Inertie = new COMETH_Data_Inertie { Amq = 250, Ams = 250, Ama = 250, Cmq = 1.1e4, Cms = 1.1e4, Cma = 1.1e4, Nbj_seq = 7 },
    Relance = new COMETH_Data_Relance { Theta_iich = 16, Theta_iifr = 30 },
    // chauffage autorisé du 15 octobre au 30 avril, jamais de juin à mi-septembre, selon les besoins entre les deux
    Saison = new COMETH_Data_Saison_Groupe_Algo2014 { Aut_ch_initiale = 1, cat_amb = 2, jour_debut_vrai_ch = 288, jour_fin_vrai_ch = 120, jour_debut_faux_ch = 150, jour_fin_faux_ch = 260, jour_debut_vrai_fr = 366, jour_fin_faux_fr = 366 },
};
// Wall i takes orientation i and its Alpha from Ori_Alpha[i], so the walls only face north, east,
// south and west while Ori_Alpha keeps that order; 4 × 25 gives 100 of wall area.
for (int i = 0; i < 4; i++)
    groupe.Paroi_Opaque_Collection.Add(new COMETH_Data_Paroi_Opaque { Index = i + 1, Id_Ori = i, Alpha = projet.Ori_Alpha[i], Beta = 90, Ak = 25, Uk_Beta = 0.3, Id_Mas = new int[0] });
// The roof sets no Alpha or Beta of its own; it points to orientation 4, the horizontal one.
groupe.Paroi_Opaque_Collection.Add(new COMETH_Data_Paroi_Opaque { Index = 5, Id_Ori = 4, Ak = 100, Uk_Beta = 0.2, Id_Mas = new int[0] });
// Id_Ori = 2 × i gives orientations 0 and 2, so one 4 m² window faces north and one faces south;
// Cpr holds 8760 rows of five zeros.
for (int i = 0; i < 2; i++)
    groupe.Baie_Collection.Add(new COMETH_Data_Baie { Index = i + 1, Id_Ori = 2 * i, Ab = 4, Uap_Vert = 1.4, Usp_Vert = 1.4, Sw1_sp_annee = 0.4, Flf = 0.7, Tli_sp = 0.6, Id_Mas = new int[0], Cpr = Enumerable.Range(0, H).Select(h => new double[5]).ToArray() });
groupe.Permeabilite_Collection.Add(new COMETH_Data_Permeabilite(0.01, 0.5, 0, 0.67));
groupe.Permeabilite_Collection.Add(new COMETH_Data_Permeabilite(0.01, 2.0, 0, 0.67));
// Index 1 is the emitter that the group distribution below selects with Id_Em = 1.
groupe.Emetteur_Chaud_Collection.Add(new COMETH_Data_Emetteur_Chaud { Index = 1, Rat_em = 1, Pem_conv = 0.5, Psd = 0.5, Cem = 1 });
zone.Groupe_Collection.Add(groupe);
// Index 1 is the building that Id_Bat = 1 refers to in the generation.
COMETH_Data_Batiment batiment = new COMETH_Data_Batiment { Index = 1, Name = "Maison" };
batiment.Zone_Collection.Add(zone);
projet.Batiment_Collection.Add(batiment);

// Génération : convecteurs électriques (effet Joule) de 10 kW desservant l'émetteur du groupe
COMETH_Data_Generation generation = new COMETH_Data_Generation { Index = 1, Name = "Joule" };
generation.Gestion_Regulation_Generation.Index = 1;
generation.Gestion_Regulation_Generation.Id_Bat = 1;
generation.Gestion_Regulation_Generation.Type_Priorite = E_Type_Priorite.Puissance;
generation.Gestion_Regulation_Generation.Generateur_Collection.Add(new COMETH_Data_Generateur_Electrique { Index = 1, Pn_Gen = 10000, Rdim = 1, Id_En_Gen = E_Id_En_Gen.Elec, Id_Fou_Gen = RT_Types_Fonctionnements_Generateur.Chauffage });
COMETH_Data_Distribution_Intergroupe_Chaud distribution = new COMETH_Data_Distribution_Intergroupe_Chaud { Index = 1 };
// Called before the cast below, which reads Ges_Reg_Primaire_Chaud as a
// COMETH_Data_Gestion_Regulation_Intergroupe_Chaud; the added distribution links group 1 to
// emitter 1.
distribution.Create_HydrauliqueSansPertes();
((COMETH_Data_Gestion_Regulation_Intergroupe_Chaud)distribution.Ges_Reg_Primaire_Chaud).Dist_Second_Chaud_Collection.Add(new COMETH_Data_Distribution_Groupe_Chaud
    { Index = 1, Id_Gr = 1, Id_Em = 1, Type_2nd = RT_Type_2nd.Fictif, Gestion_Regulation_Chaud = new COMETH_Data_Gestion_Regulation_Groupe_Chaud { Type_2nd = RT_Type_2nd.Fictif } });
generation.Gestion_Regulation_Generation.Dist_Primaire_Chaud_Collection.Add(distribution);
projet.Generation_Collection.Add(generation);

COMETH_Facade facade = new COMETH_Facade { Data_Entree_Projet = projet };
// Run works from Data_Entree_Projet, so the input must be complete first; results are read from
// Data_Sortie_Projet afterwards.
facade.Run();

// Index 0 at every level because the project has one building, one zone and one group.
var sortieBatiment = facade.Data_Sortie_Projet.Data_Sortie_Batiment_Collection[0];
var sortieGroupe = sortieBatiment.Data_Sortie_Zone_Collection[0].Data_Sortie_Groupe_Collection[0];
// The sum over the 8760 hours is divided by 1000 to match the kWh label.
Console.WriteLine($"Besoin de chauffage (Psys)            : {sortieGroupe.O_Psys.Sum() / 1000:F0} kWh");
Console.WriteLine($"Consommation de chauffage électrique  : {sortieBatiment.O_Cef_ch_electricite.Sum() / 1000:F0} kWh");
// January is 31 × 24 = 744 hours. July starts after 31+28+31+30+31+30 = 181 days, that is 181 × 24
// = 4344 hours, and also lasts 744 hours.
Console.WriteLine($"  dont janvier / juillet              : {sortieBatiment.O_Cef_ch_electricite.Take(744).Sum() / 1000:F0} / {sortieBatiment.O_Cef_ch_electricite.Skip(4344).Take(744).Sum() / 1000:F0} kWh");
// Both averages are plain means over all 8760 hours.
Console.WriteLine($"Température d'air intérieure moyenne  : {sortieGroupe.O_Temp_air.Average():F1} °C (extérieure {sortieGroupe.O_Temp_ext.Average():F1} °C)");
