// Stand-in for the game's server: paths of the other scripts (WWWLoader's download).
using System.IO;

namespace GameServer
{
    public static partial class Handlers
    {
        /// <summary>
        /// A file for WWWLoader.dl_on: each file in the store folder's files/ is served, as bytes,
        /// under its own name (e.g. /dl/notice.png). Reader (WWWLoader): the bytes, saved under that name.
        /// </summary>
        public static string Download(Req r)
        {
            var path = Path.Combine(Path.GetDirectoryName(r.Store.FilePath), "files", Path.GetFileName(r.Path));
            if (!File.Exists(path)) throw new HttpError(404, "no such path " + r.Path);
            r.Bytes = File.ReadAllBytes(path);
            return Path.GetFileName(path);
        }
    }
}
