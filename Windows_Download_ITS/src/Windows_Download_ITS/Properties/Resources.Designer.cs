namespace Windows_Download_ITS.Properties {
    /// <summary>
    ///   একটি শক্তিশালী ধরন যেমন স্থানীয়ীকৃত স্থানগুলি লুক করে এমন রিসোর্স।ইত্যাদি
    /// </summary>
    // StronglyTypedResourceBuilder দ্বারা ডিফাইল ক্লাসটি আটোমেটিক্যালি তৈরি করা হয়েছে।
    // এটি উদাহরনস্বরূপ –একটি ফাইল থেকে একটি দ্বিপ্রান্তিক সংশোধনের মাধ্যমে একটি ক্লাস তৈরি করা হয়।
    // যদি আপনি এই আপনার কোন পরিবর্তন চান তবে আপনার .ResX ফাইলটি  সম্পাদনা করু এবং তারপরে আপনার প্রজেক্টটি তৈরি  করু বা  ভিজুয়াল স্টুডিও পুনরায় চালু কর্মন।
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   এই ক্লাস দ্বারা ব্যবহৃত ক্যাশহওয়া রিসোর্স অবজেক্টটি ফেরৎ দুন।
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Windows_Download_ITS.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   এই ক্লাসটিব্যবহার করে রিসোর্সটা খুঁজে বের করু। থ্রেড কারেন্ট থ্রেডের জন্য কারেন্ট সংস্কৃতি টি ওভাররাইড করু।
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   &lt;image সমস্ত রকম লুক খুঁজে বের করু,ড্রপ পাশে  name=&quot; &gt;এর অনুরূপ টাইপের একটি বিটম্যাপ(.Bitmap)।
        /// </summary>
        internal static System.Drawing.Bitmap check_ok {
            get {
                object obj = ResourceManager.GetObject("check_ok", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   &lt;image সমস্ত রকম লুক খুঁজে বের করু,ড্রপ পাশে  name=&quot; &gt;এর অনুরূপ টাইপের একটি বিটম্যাপ(.Bitmap)।
        /// </summary>
        internal static System.Drawing.Bitmap info {
            get {
                object obj = ResourceManager.GetObject("info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   &lt;image সমস্ত রকম লুক খুঁজে বের করু,ড্রপ পাশে  name=&quot; &gt;এর অনুরূপ টাইপের একটি বিটম্যাপ(.Bitmap)।
        /// </summary>
        internal static System.Drawing.Bitmap ping {
            get {
                object obj = ResourceManager.GetObject("ping", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   &lt;image সমস্ত রকম লুক খুঁজে বের করু,ড্রপ পাশে  name=&quot; &gt;এর অনুরূপ টাইপের একটি বিটম্যাপ(.Bitmap)।
        /// </summary>
        internal static System.Drawing.Bitmap reminder {
            get {
                object obj = ResourceManager.GetObject("reminder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   &lt;image সমস্ত রকম লুক খুঁজে বের করু,ড্রপ পাশে  name=&quot; &gt;এর অনুরূপ টাইপের একটি বিটম্যাপ(.Bitmap)।
        /// </summary>
        internal static System.Drawing.Bitmap timg11 {
            get {
                object obj = ResourceManager.GetObject("timg11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   &lt;file সমস্ত রকম লুক খুঁজে বের করু,ড্রপ পাশে  name=&quot;resFilePath&quot;&gt;  এর অনুরূপ টাইপের একটি আইকন(Icon)।.
        /// </summary>
        internal static System.Drawing.Icon TPLogo_Light {
            get {
                object obj = ResourceManager.GetObject("TPLogo_Light", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   &lt;image সমস্ত রকম লুক খুঁজে বের করু,ড্রপ পাশে  name=&quot; &gt;এর অনুরূপ টাইপের একটি বিটম্যাপ(.Bitmap)।
        /// </summary>
        internal static System.Drawing.Bitmap warning {
            get {
                object obj = ResourceManager.GetObject("warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
