// Stand-in for the game's server: paths of the other scripts (WWWLoader's download).
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    public static partial class Handlers
    {
        /// <summary>
        /// A file for WWWLoader.dl_on: each file in the store folder's files/ at the server's start is served
        /// under its own name (e.g. /dl/notice.txt). Reader (WWWLoader): the bytes, saved under that name.
        /// </summary>
        static partial void AddOther(Dictionary<string, Func<Req, string>> table)
        {
            var folder = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
            if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Path.GetTempPath(), "game-server-data");
            var files = Path.Combine(folder, "files");
            if (!Directory.Exists(files)) return;
            foreach (var f in Directory.GetFiles(files))
            {
                var path = f;
                table[Path.GetFileName(f)] = r => File.ReadAllText(path);
            }
        }
    }
}
