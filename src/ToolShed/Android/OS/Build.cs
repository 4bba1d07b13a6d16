/*
 * Reads the Android SDK level once, in the static constructor of Build.Version. It reads SDK_INT
 * from the Java class android.os.Build$VERSION through AndroidJavaClass and keeps it in api. The
 * read happens on first access to Version, and it depends on the Android Java bridge being
 * available.
 */
using UnityEngine;
namespace ToolShed.Android.OS
{
    public class Build
    {
        #region Public Types
        /// <summary>
        /// Information about the current build, extracted from Build.VERSION.
        ///
        /// </summary>
        public static class Version
        {
            #region Public Properties

            public static int api { get; private set; }

            #endregion

            #region Constructors
            /// <summary>
            /// Static constructor.
            /// </summary>
            static Version()
            {
                // The using block disposes the AndroidJavaClass right after the read, releasing
                // its Java reference.
                using (AndroidJavaClass ajc = new AndroidJavaClass("android.os.Build$VERSION"))
                {
                    api = ajc.GetStatic<int>("SDK_INT"); 
                }
            }
            #endregion
        }
        #endregion
    }

}
