// Stand-in simple du moteur RT2012 (non disponible) : ce n'est PAS le moteur réglementaire.
// Écrit à partir de ses appelants (001_MoteurRT11 FormMain), membres appelés seulement.
// Il lit Entree.xml (format décrit dans le README), calcule par bâtiment
//   Bbio = (2 x (Bch + Bfr) + 5 x Becl) / Surface   (points)
//   Cep  = somme des consommations / Surface        (kWh/m2/An)
// signale son avancement par ses évènements et écrit EntreeM.xml et Sortie_ThBCE.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using RT2012.Entree;
using RT2012.Entree.Eex;
using RT2012.Sortie;

namespace RT2012
{
    public enum RT_Mode_de_calcul
    {
        Residentiel_base_Tic_sur_Bbio,
        NonResidentiel_ConsoConventionnelle_sur_Cep,
        NonResidentiel_ConsoEtalon_sur_Cep,
        NonResidentiel_Exigence_resultat
    }

    public delegate void RT_StatusMessageHandler(object sender, string Chaine);

    public delegate void RT_TimeStepHandler(object sender, int ATSimul, int aDureeSimul);

    public class RT_Facade
    {
        private const int m_DureeSimul = 52;
        private readonly string m_Extension;

        public event RT_StatusMessageHandler ReceiveStatusMessage;
        public event RT_TimeStepHandler ReceiveTimeStep;

        public bool Is_AutoWriting_XMLFile { get; set; }

        public string VersionRT2012 { get { return "RT2012 stand-in 1.0"; } }

        // Extension : suffixe ajouté aux noms des propriétés calculées dans la sortie
        public RT_Facade(string Extension)
        {
            m_Extension = Extension;
        }

        public RT_Data_Sortie_Projet Run_From_Project(RT_Data_Projet Projet)
        {
            Message("Démarrage du moteur");
            var sortie = new RT_Data_Sortie_Projet();
            // Pas de temps hebdomadaires : l'avancement du calcul
            for (int t = 1; t <= m_DureeSimul; t++) {
                if (ReceiveTimeStep != null) ReceiveTimeStep(this, t, m_DureeSimul);
                Thread.Sleep(10);
            }
            foreach (RT_Data_Batiment bat in Projet.Batiments) {
                Message("Bâtiment " + bat.Nom);
                sortie.Data_Sortie_Batiment_B_Collection.Add(new RT_Data_Sortie_Batiment_B {
                    O_Bbio_pts_annuel = (2 * (bat.Bch + bat.Bfr) + 5 * bat.Becl) / bat.Surface });
                sortie.Data_Sortie_Batiment_C_Collection.Add(new RT_Data_Sortie_Batiment_C {
                    O_Cep_annuel = bat.Consommations.Values.Sum() / bat.Surface });
            }
            if (Is_AutoWriting_XMLFile) {
                var racine = new XElement("Sortie_ThBCE", new XAttribute("Mode", Projet.Simu.Mode));
                for (int i = 0; i < Projet.Batiments.Count; i++) {
                    racine.Add(new XElement("Batiment", new XAttribute("Nom", Projet.Batiments[i].Nom),
                        new XAttribute("O_Bbio_pts_annuel_" + m_Extension, sortie.Data_Sortie_Batiment_B_Collection[i].O_Bbio_pts_annuel),
                        new XAttribute("O_Cep_annuel_" + m_Extension, sortie.Data_Sortie_Batiment_C_Collection[i].O_Cep_annuel)));
                }
                new XDocument(racine).Save("Sortie_ThBCE.xml");
            }
            Message("Fin du calcul");
            return sortie;
        }

        private void Message(string Chaine)
        {
            if (ReceiveStatusMessage != null) ReceiveStatusMessage(this, Chaine);
        }
    }
}

namespace RT2012.Entree.Eex
{
    public enum E_Option_Sensibilite
    {
        Sans_modification,
        Adjacents,
        Inertie_Lourde,
        Inertie_Locale
    }
}

namespace RT2012.Entree
{
    public class RT_Data_Simu
    {
        public RT_Mode_de_calcul Mode { get; set; }
        public E_Option_Sensibilite Option_Sensibilite { get; set; }
    }

    public class RT_Data_Batiment
    {
        public string Nom;
        public double Surface, Bch, Bfr, Becl;
        public Dictionary<string, double> Consommations = new Dictionary<string, double>();
    }

    public class RT_Data_Projet
    {
        public RT_Data_Simu Simu { get; } = new RT_Data_Simu();
        public List<RT_Data_Batiment> Batiments { get; } = new List<RT_Data_Batiment>();

        public void Load_From_XMLFile(string Chemin)
        {
            Batiments.Clear();
            foreach (XElement b in XDocument.Load(Chemin).Root.Elements("Batiment")) {
                XElement besoins = b.Element("Besoins") ?? new XElement("Besoins");
                var bat = new RT_Data_Batiment { Nom = (string)b.Attribute("Nom"), Surface = Nombre(b, "Surface"),
                    Bch = Nombre(besoins, "Chauffage"), Bfr = Nombre(besoins, "Refroidissement"), Becl = Nombre(besoins, "Eclairage") };
                foreach (XAttribute c in (b.Element("Consommations") ?? new XElement("C")).Attributes())
                    bat.Consommations[c.Name.LocalName] = Nombre(c.Parent, c.Name.LocalName);
                Batiments.Add(bat);
            }
            if (Batiments.Count == 0) throw new Exception("Aucun bâtiment dans " + Chemin);
        }

        public void Write_XMLFile_From_Path(string Chemin)
        {
            var racine = new XElement("RT_Projet", new XAttribute("Version", "RT2012 stand-in 1.0"),
                new XElement("Simu", new XAttribute("Mode", Simu.Mode), new XAttribute("Option_Sensibilite", Simu.Option_Sensibilite)));
            foreach (RT_Data_Batiment bat in Batiments) {
                racine.Add(new XElement("Batiment", new XAttribute("Nom", bat.Nom), new XAttribute("Surface", bat.Surface),
                    new XElement("Besoins", new XAttribute("Chauffage", bat.Bch), new XAttribute("Refroidissement", bat.Bfr), new XAttribute("Eclairage", bat.Becl)),
                    new XElement("Consommations", bat.Consommations.Select(c => new XAttribute(c.Key, c.Value)))));
            }
            new XDocument(racine).Save(Chemin);
        }

        private static double Nombre(XElement e, string Nom)
        {
            double v;
            if (!double.TryParse((string)e.Attribute(Nom), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                throw new Exception("Valeur numérique manquante ou invalide : " + e.Name + "/@" + Nom);
            return v;
        }
    }
}

namespace RT2012.Sortie
{
    public class RT_Data_Sortie_Batiment_B
    {
        public double O_Bbio_pts_annuel;
    }

    public class RT_Data_Sortie_Batiment_C
    {
        public double O_Cep_annuel;
    }

    public class RT_Data_Sortie_Projet
    {
        public List<RT_Data_Sortie_Batiment_B> Data_Sortie_Batiment_B_Collection { get; } = new List<RT_Data_Sortie_Batiment_B>();
        public List<RT_Data_Sortie_Batiment_C> Data_Sortie_Batiment_C_Collection { get; } = new List<RT_Data_Sortie_Batiment_C>();
    }
}
