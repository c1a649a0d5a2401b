#pragma warning disable 1591

namespace IXDETIX.XamarinForms.Droid {
	
	
	public partial class Resource {
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int ddi2 = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ticket = 2130837505;
			
			private Drawable() {
			}
		}
	}
}
