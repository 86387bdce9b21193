using System.Text;

namespace COMETH.Moteur.Eex.Meteo
{
    /// <summary>
    /// Interface pour la gestion du rayonnement solaire.
    /// </summary>
    internal interface ICOMETH_Solaire
    {
        /// <summary>
        /// Propriété qui donne le facteur solaire du fonctionnement exposé en voile céleste
        /// </summary>
        double Get_R_Foid_voute_celeste { get; }

        /// <summary>
        /// Propriété qui donne l'éclairement solaire diffus sur une paroi dont l'orientation est à id_Ori
        /// </summary>
        /// <param name="id_Ori">identifiant de l'orientation</param>
        /// <returns>la valeur de l'éclairement solaire diffus</returns>
        double Get_Eclairement_Diffus(int id_Ori);
        /// <summary>
        /// Propriété qui donne l'éclairement solaire direct sur une paroi dont l'orientation est à id_Ori
        /// </summary>
        /// <param name="id_Ori">identifiant de l'orientation</param>
        /// <returns>la valeur de l'éclairement solaire direct</returns>
        double Get_Eclairement_Direct(int id_Ori);
        /// <summary>
        /// Propriété qui donne l'éclairement solaire réfléchi sur une paroi dont l'orientation est à id_Ori
        /// </summary>
        /// <param name="id_Ori">"identifiant de l'orientation</param>
        /// <returns>a valeur de l'éclairement solaire réfléchi</returns>
        double Get_Eclairement_Reflechi(int id_Ori);
        /// <summary>
        /// Méthode qui retourne le facteur solaire direct exposé un orientation
        /// </summary>
        /// <param name="id_ori">identifaint de l'orientation</param>
        /// <returns>facteur solaire direct </returns>
        double Get_R_Direct_Paroi(int id_ori);
        /// <summary>
        /// Méthode qui retourne le facteur solaire diffus exposé un orientation
        /// </summary>
        /// <param name="id_ori">identifaint de l'orientation</param>
        /// <returns>facteur solaire diffus </returns>
        double Get_R_Diffus_Paroi(int id_ori);

        /// <summary>
        /// Méthode qui retourne le facteur solaire réfléchi exposé un orientation
        /// </summary>
        /// <param name="id_ori">identifiant de l'orientation</param>
        /// <returns>facteur solaire réfléchi </returns>
        double Get_R_Reflechi_Paroi(int id_ori);

        /// <summary>
        /// propriété qui retourne l'angle theta exposé un orientation
        /// </summary>
        /// <param name="aId_Ori">identifiant de l'orientation</param>
        /// <returns>angle theta</returns>
        double Get_Theta(int aId_Ori);

        /// <summary>
        /// Irradiation solaire diffuse (somme des composantes horizontale et verticale) en (W/m2)
        /// </summary>
        double Idi { get; }
        /// <summary>
        /// Irradiation solaire direct (en W/m2)
        /// </summary>
        double Idn { get; }
    }



    /// <summary>
    /// Interface pour la gestion de la zone climatique
    /// </summary>
    internal interface ICOMETH_Zone_Climatique
    {
        /// <summary>
        /// Propriété qui donne la zone climatique été à utiliser pour le calcul 
        /// </summary>
        StringBuilder Zone_Ete { get; set; }

        /// <summary>
        /// Propriété qui donne la zone climatique HIVER à utiliser pour le calcul 
        /// </summary>
        StringBuilder Zone_Hiver { get; set; }

        /// <summary>
        /// Propriété qui donne la zone climatique plus chaude des températures de consigne altitude haut et bas
        /// </summary>
        StringBuilder Zone_Solaire { get; set; }
    }
}
