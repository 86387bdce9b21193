/*
 * Has the same shape as the input-data exception: it stores a message plus the optional type,
 * name, index and field of an object or collection, and composes Message from them. The facade's
 * Run throws it when no input set is given, and the plotter throws it when the interval is
 * reversed. Its Message still opens with the input-data header whatever the cause.
 */
using System;
using System.Text;
using COMETH.Data;
using RE2020.Extensions;

namespace COMETH.Exceptions
{
    #region Class Simulationx
    public class SimulationException : Exception 
    {
        private readonly string m_message;
        private readonly string m_nom_objet;
        private readonly string m_index_objet;
        private readonly string m_type;
        private readonly string m_champ;

        public SimulationException(string message) : base(message) {
            m_message = message;
        }
        public SimulationException(string message, COMETH_Data_Objet_Base a_Objet) : this(message) {
            m_type = a_Objet.GetType().ToString();
            m_nom_objet = a_Objet.Name;
            m_index_objet = a_Objet.Index.ToString();
        }
        /// <summary>
        /// Only the collection's runtime type is kept; name and index stay null, so Message leaves
        /// out the Id/Nom section.
        /// </summary>
        public SimulationException(string message, COMETH_Data_Base_Collection<COMETH_Data_Objet_Base> a_Objet) : this(message) {
            m_type = a_Objet.GetType().ToString();
        }
        public SimulationException(string message, COMETH_Data_Objet_Base a_Objet, string champ) : this(message) {
            m_type = a_Objet.GetType().ToString();
            m_nom_objet = a_Objet.Name;
            m_index_objet = a_Objet.Index.ToString();
            m_champ = champ;
        }

        public SimulationException(string message, COMETH_Data_Base_Collection<COMETH_Data_Objet_Base> a_Objet, string champ) : this(message) {
            m_type = a_Objet.GetType().ToString();
            m_champ = champ;
        }

        /// <summary>
        /// Example: new SimulationException("x") gives the header line followed by "x". Adding an
        /// object and a field appends the Id/Nom block, then the type, then the field line, in that
        /// order.
        /// </summary>
        public override string Message {
            get {
                StringBuilder sb = new StringBuilder();

                sb.Append("Erreur dans le jeu de données d'entrée: \n");
                sb.Append(m_message + "\n");
                if (m_nom_objet != null || m_index_objet != null) {
                    sb.Append("Objet responsable de l'erreur: \n");
                    sb.Append("\t Id : " + m_index_objet + "\n");
                    sb.Append("\t Nom: " + m_nom_objet + "\n");
                }
                if (m_type != null) {
                    sb.Append("Type de l'objet responsable de l'erreur:\n");
                    sb.Append("\t" + m_type + "\n");
                }
                if (m_champ != null)
                    sb.Append("Champ devant être modifié: " + m_champ + "\n");

                return sb.ToString();
            }
        }
    }
    #endregion
}
