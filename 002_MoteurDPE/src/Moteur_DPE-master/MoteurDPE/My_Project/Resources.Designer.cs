using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace MoteurDPE.My.Resources
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	[CompilerGenerated]
	[Microsoft.VisualBasic.HideModuleName]
	internal static class Resources
	{
		private static ResourceManager resourceMan;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new ResourceManager("MoteurDPE.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static Bitmap DPE__PICTO_P1_DPE
		{
			get
			{
				return (Bitmap)ResourceManager.GetObject("DPE__PICTO_P1_DPE", (CultureInfo)null);
			}
		}
	}
}
