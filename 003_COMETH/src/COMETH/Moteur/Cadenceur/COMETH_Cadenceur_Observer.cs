namespace COMETH.Moteur.Cadenceur
{
  /// <summary>
  /// Internal, since no access modifier is given; observers receive aTsimul and aDureeSimul on each
  /// UpdateValues call.
  /// </summary>
  interface ICadenceurObserver
  {
    // Pas pratique d'hériter de deux classes donc implémenter l'Observer via une interface.
    void UpdateValues(int aTsimul, int aDureeSimul);
    void Init();
  }
}
