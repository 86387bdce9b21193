// Stand-in simple du moteur DPE (non disponible) : ce n'est PAS la méthode réglementaire 3CL.
// Écrit à partir de son appelant (002_MoteurDPE FormMain), membres appelés seulement.
// Il lit le fichier du logement (format décrit dans le README), calcule la consommation
// d'énergie primaire et les émissions par m2, l'étiquette (la pire des deux, seuils du DPE 2021)
// et écrit Sortie_DPE.xml dans Output_path.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace DPE
{
    public class APIFacade
    {
        private static readonly double[] m_SeuilsCep = { 70, 110, 180, 250, 330, 420 };
        private static readonly double[] m_SeuilsGES = { 6, 11, 30, 50, 70, 100 };

        private double m_Surface, m_Conso_EP, m_GES;
        private double m_Cep_m2, m_GES_m2;
        private string m_Etiquette;

        public string Output_path { get; set; }

        public void readXml(string Fichier)
        {
            XElement logement = XDocument.Load(Fichier).Root;
            m_Surface = Nombre(logement, "Surface");
            var usages = logement.Elements("Usage").ToList();
            if (m_Surface <= 0 || usages.Count == 0) throw new Exception("Logement sans surface ou sans usage : " + Fichier);
            m_Conso_EP = usages.Sum(u => Nombre(u, "Conso_EP"));
            m_GES = usages.Sum(u => Nombre(u, "GES"));
        }

        public void Run()
        {
            m_Cep_m2 = m_Conso_EP / m_Surface;
            m_GES_m2 = m_GES / m_Surface;
            int classe = Math.Max(m_SeuilsCep.Count(s => m_Cep_m2 > s), m_SeuilsGES.Count(s => m_GES_m2 > s));
            m_Etiquette = "ABCDEFG"[classe].ToString();
        }

        public void writeSortie()
        {
            new XDocument(new XElement("Sortie_DPE",
                new XElement("Cep_m2", m_Cep_m2.ToString("0.0", CultureInfo.InvariantCulture)),
                new XElement("GES_m2", m_GES_m2.ToString("0.0", CultureInfo.InvariantCulture)),
                new XElement("Etiquette", m_Etiquette))).Save(Output_path + "Sortie_DPE.xml");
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
