/*
 * Returns the IOSFacebook component from FBComponentFactory, asking for it to be added when
 * missing.
 */
using static FB;

namespace Facebook
{
	public class IOSFacebookLoader : CompiledFacebookLoader
	{
		protected override IFacebook fb
		{
			get
			{
				return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew);
			}
		}
	}
}
