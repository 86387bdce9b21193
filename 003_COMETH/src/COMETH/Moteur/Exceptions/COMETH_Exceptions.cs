using System;
using System.Runtime.InteropServices;
namespace COMETH.Moteur.Exceptions
{
	/// <summary> La classe heritant de Exception</summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_Exception))]
	[ComVisible(true)]
	class BallonSousDimensionneException : Exception
	{
		/// <summary> Constructeur par defaut</summary>
		public BallonSousDimensionneException(String aMessage) : base(aMessage){}
	}
}
