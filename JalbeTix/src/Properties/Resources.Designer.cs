namespace JalbeTix.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("JalbeTix.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap lamp1G_21x21
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("lamp1G_21x21"))); }
        }

        internal static global::System.Drawing.Bitmap lamp1R_21x21
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("lamp1R_21x21"))); }
        }

        internal static global::System.Drawing.Bitmap lamp1Y_21x21
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("lamp1Y_21x21"))); }
        }
    }
}
