using RE2020.Extensions;
namespace COMETH.Moteur.Event_Raiser
{
    internal class COMETH_Event_Raiser : COMETH_Objet
    {
        #region Evenements

        public delegate void Calcul_PibEventHandler(COMETH_Event_Raiser sender);
        public delegate void Calcul_GroupeHandler(object sender);
        public delegate void Calcul_EclHandler(object sender);

        public event Calcul_PibEventHandler Calcul_PibEvent;
        public event Calcul_GroupeHandler Calcul_GroupesExtracteurs_Event;
        public event Calcul_GroupeHandler Calcul_Hall_Event;
        public event Calcul_GroupeHandler Calcul_GroupesEntrees_Event;
        public event Calcul_EclHandler Calcul_EclEvent;
        #endregion

        /// <summary>
        /// Every new hour clears the extractor and inlet subscriptions, so those handlers only
        /// receive the calls raised during the hour they subscribed in.
        /// </summary>
        public COMETH_Event_Raiser()
        {
            Cadenceur.OnNewHour += COMETH_Event_Raiser_OnNewHour;
        }
        void COMETH_Event_Raiser_OnNewHour(object sender, System.EventArgs e) {
            Reset_Event_Croisements();
        }

        public void Raise_Calcul_Pib()
        {
                Calcul_PibEvent(this);
        }

        /// <summary>
        /// Handlers run in this fixed order: extractors, then hall, then inlets. A hall or inlet
        /// handler can rely on the earlier ones having run in this same call.
        /// </summary>
        public void Raise_Calcul_Groupe()
        {
            //raise event to count number of logements for each system - évènement sur extracteurs
            if (Calcul_GroupesExtracteurs_Event != null)
            {
                Calcul_GroupesExtracteurs_Event(this);
            }

            //raise event to count number of logements for each system - s'il n'y a pas d'inlet, le pavillon n'est pas considéré desservi
            Calcul_Hall_Event(this);

            //raise event to count number of logements for each system - s'il n'y a pas d'inlet, le pavillon n'est pas considéré desservi
            if (Calcul_GroupesEntrees_Event != null)
            {
                Calcul_GroupesEntrees_Event(this);
            }

        }

        /// <summary>
        /// Assigning null inside the class removes every subscriber at once. The Pib, hall and
        /// lighting events keep their subscribers.
        /// </summary>
        public void Reset_Event_Croisements()
        {
            Calcul_GroupesExtracteurs_Event = null;
            Calcul_GroupesEntrees_Event = null;
        }

        public void Raise_Eclairage_Eclairement()
        {
            if (Calcul_EclEvent != null)
            {
                Calcul_EclEvent(this);
            }
        }
    }
}
