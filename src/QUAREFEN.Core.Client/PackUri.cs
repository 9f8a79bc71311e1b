using System;
using System.IO.Packaging;

namespace QUAREFEN.Core.Client
{
    public static class PackUri
    {
        /// <summary>
        /// Gives the pack URI of a resource in the assembly of the owner's type, e.g.
        /// pack://application:,,,/QUAREFEN.Core.Client.Area;component/ListArea/ListAreaView.xaml.
        /// </summary>
        public static Uri Create(object owner, string path)
        {
            // Reading the scheme name registers the pack scheme with Uri.
            return new Uri(string.Format("{0}://application:,,,/{1};component{2}", PackUriHelper.UriSchemePack,
                owner.GetType().Assembly.GetName().Name, path), UriKind.Absolute);
        }
    }
}
