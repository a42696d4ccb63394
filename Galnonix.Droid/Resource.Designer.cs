#pragma warning disable 1591

namespace Galnonix.Droid {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.1.0.5")]
    public partial class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public partial class Raw {
            
            // aapt resource value: 0x7F0F0000
            public const int bounce = 2131689472;
            
            // aapt resource value: 0x7F0F0001
            public const int bounce2stop = 2131689473;
            
            // aapt resource value: 0x7F0F0002
            public const int fly = 2131689474;
            
            // aapt resource value: 0x7F0F0003
            public const int mosquito = 2131689475;
            
            // aapt resource value: 0x7F0F0004
            public const int spark = 2131689476;
            
            // aapt resource value: 0x7F0F0005
            public const int tick = 2131689477;
            
            // aapt resource value: 0x7F0F0006
            public const int wasp = 2131689478;
            
            // aapt resource value: 0x7F0F0007
            public const int win = 2131689479;
        }
    }
}
#pragma warning restore 1591
