// Stand-in for System.Web.Optimization (not served here): BundleConfig's bundles, rendered
// without bundling as one tag for each file of the bundle that exists in the site.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    public class Bundle
    {
        readonly List<string> files = new List<string>();
        internal readonly string VirtualPath, Tag;

        protected Bundle(string virtualPath, string tag)
        {
            VirtualPath = virtualPath;
            Tag = tag;
        }

        public Bundle Include(params string[] virtualPaths)
        {
            files.AddRange(virtualPaths);
            return this;
        }

        // {version} and * match any part of the file name
        internal IEnumerable<string> Urls()
        {
            foreach (string file in files)
            {
                string folder = file.Substring(0, file.LastIndexOf('/') + 1);
                string dir = HostingEnvironment.MapPath(folder);
                if (!Directory.Exists(dir))
                    continue;
                foreach (string found in Directory.GetFiles(dir, file.Substring(folder.Length).Replace("{version}", "*")))
                    yield return VirtualPathUtility.ToAbsolute(folder + Path.GetFileName(found));
            }
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath, "<script src=\"{0}\"></script>") { }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath, "<link href=\"{0}\" rel=\"stylesheet\" />") { }
    }

    public class BundleCollection : List<Bundle> { }

    public static class BundleTable
    {
        public static readonly BundleCollection Bundles = new BundleCollection();

        internal static IHtmlString Render(string[] paths)
        {
            return new HtmlString(string.Join("\n", from p in paths from b in Bundles where b.VirtualPath == p
                                                    from u in b.Urls() select string.Format(b.Tag, u)));
        }
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths) { return BundleTable.Render(paths); }
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths) { return BundleTable.Render(paths); }
    }
}
