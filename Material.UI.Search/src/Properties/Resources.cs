using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Material.UI.Search.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class Resources
	{
		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(Resources.resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("Material.UI.Search.Properties.Resources", typeof(Resources).Assembly);
					Resources.resourceMan = resourceManager;
				}
				return Resources.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return Resources.resourceCulture;
			}
			set
			{
				Resources.resourceCulture = value;
			}
		}

		internal static Bitmap fangdajing
		{
			get
			{
				object obj = Resources.ResourceManager.GetObject("fangdajing", Resources.resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap sou_moren
		{
			get
			{
				object obj = Resources.ResourceManager.GetObject("sou_moren", Resources.resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap sou_输入时
		{
			get
			{
				object obj = Resources.ResourceManager.GetObject("sou_输入时", Resources.resourceCulture);
				return (Bitmap)obj;
			}
		}

		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;
	}
}
