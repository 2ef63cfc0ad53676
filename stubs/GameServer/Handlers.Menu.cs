// Stand-in for the game's server (not the real one): the menu's paths (scene MenuSelect, class menu).
// Replies are read by menu.menu_reply (prefix, then ':' fields).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GameServer
{
    public static partial class Handlers
    {
        static partial void AddMenu(Dictionary<string, Func<Req, string>> table)
        {
            table["load_main_stage_datas2.php"] = LoadStage;
            table["player_name_chenge.php"] = NameChange;
            table["push_check.php"] = PushCheck;
            table["chara_datas_select.php"] = CharaSelect;
            table["set_degree.php"] = SetDegree;
            table["life_protection.php"] = LifeProtection;
            table["player_degree.php"] = PlayerDegree;
            table["scout.php"] = Scout;
            table["housyuu.php"] = AdReward;
        }

        /// <summary>The grids of a stage file, in the order menu_reply stores them (stage_setdata .. stage_item_pocket).</summary>
        public static readonly string[] StageGrids = { "setdata", "movedata", "adddata", "backP_data", "panel_setting", "warp_set", "panel_cover", "item_pocket", "takara_set" };

        /// <summary>The shipped data folder (src/Assets/Resources/CSV), found upwards from the server, or GAME_SERVER_CSV.</summary>
        static string CsvFolder()
        {
            var env = Environment.GetEnvironmentVariable("GAME_SERVER_CSV");
            if (!string.IsNullOrEmpty(env)) return env;
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                var p = Path.Combine(d.FullName, "src", "Assets", "Resources", "CSV");
                if (Directory.Exists(p)) return p;
            }
            throw new HttpError(409, "no stage data shipped");
        }

        /// <summary>A stage's row: CSV/stage_data.csv (the 40 that the menu lists), then CSV/stages/stage_rows.csv (stages past them, e.g. 50, the first rank-up exam's).</summary>
        static string StageRow(string folder, long id)
        {
            return File.ReadAllLines(Path.Combine(folder, "stage_data.csv")).Concat(File.ReadAllLines(Path.Combine(folder, "stages", "stage_rows.csv")))
                .FirstOrDefault(l => l.Split(',')[0] == "" + id);
        }

        /// <summary>
        /// load_main_stage_datas2.php (id = stage number, setup = load count). From CSV/stage_data.csv (the stage's row)
        /// and CSV/stages/stageN.txt (sections named as StageGrids, each 9 lines of 9 comma cells, and invisible_target, the
        /// hidden targets; a section name seen again starts the next round, whose raund_target section holds that round's
        /// target counts "slot=count&..": the row's round count (field 10) and round targets (field 13, '@' per round) follow them).
        /// Reply: "stage_data:" row, then for rounds 1..3 the nine grids, then for rounds 1..3 invisible_target, each a ':' field
        /// with rows joined by '\n'.
        /// </summary>
        static string LoadStage(Req r)
        {
            var id = r.NeedInt("id");
            var folder = CsvFolder();
            var row = StageRow(folder, id);
            var file = Path.Combine(folder, "stages", "stage" + id + ".txt");
            if (row == null || !File.Exists(file)) throw new HttpError(409, "no stage " + id);
            var rounds = new List<Dictionary<string, List<string>>> { new Dictionary<string, List<string>>() };
            List<string> cur = null;
            foreach (var line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != ""))
            {
                if (StageGrids.Contains(line) || line == "invisible_target" || line == "raund_target")
                {
                    if (rounds.Last().ContainsKey(line)) rounds.Add(new Dictionary<string, List<string>>());
                    rounds.Last()[line] = cur = new List<string>();
                }
                else if (cur != null) cur.Add(line);
            }
            if (rounds.Count > 1)
            {
                var f = row.Split(',');
                f[10] = "" + rounds.Count;
                f[13] = string.Join("@", rounds.Select(g => g.ContainsKey("raund_target") ? g["raund_target"].FirstOrDefault() : ""));
                row = string.Join(",", f);
            }
            var fields = new List<string> { row };
            for (int round = 0; round < 3; round++)
                foreach (var g in StageGrids)
                    fields.Add(round < rounds.Count && rounds[round].ContainsKey(g) ? string.Join("\n", rounds[round][g]) : "");
            for (int round = 0; round < 3; round++)
                fields.Add(round < rounds.Count && rounds[round].ContainsKey("invisible_target") ? string.Join("\n", rounds[round]["invisible_target"]) : "");
            return "stage_data:" + string.Join(":", fields);
        }

        /// <summary>player_name_chenge.php (uuid, name): an empty name is refused (the name as it stands). Reply "player_name:" name.</summary>
        static string NameChange(Req r)
        {
            var p = r.Player();
            var name = r.Need("name").Trim();
            if (name != "") p.Name = name;
            return "player_name:" + p.Name;
        }

        /// <summary>push_check.php (uuid, push_check 1 on, 2 off). Reply "push_check:" value.</summary>
        static string PushCheck(Req r)
        {
            var p = r.Player();
            var v = r.NeedInt("push_check");
            if (v != 1 && v != 2) throw new HttpError(400, "push_check must be 1 or 2");
            p.PushCheck = (int)v;
            return "push_check:" + v;
        }

        /// <summary>chara_datas_select.php (uuid, player_chara): the team's character, one the player holds. Reply "chara_select:" id.</summary>
        static string CharaSelect(Req r)
        {
            var p = r.Player();
            var id = r.NeedInt("player_chara");
            if (!p.Charas.Any(c => c.Split(',')[0] == "" + id)) throw new HttpError(409, "no character " + id);
            p.CharaId = (int)id;
            return "chara_select:" + id;
        }

        public const long ScoutPrice = 5000;   // one scout (menu.chronicle_scout, case 22)

        /// <summary>
        /// scout.php (uuid): one scout for ScoutPrice gia (409 when too few): draws one of the shipped characters
        /// (CSV/chara_sets.csv, "id&name&..") and adds it to the player's characters (one held: its limit-break, field 6, goes up one).
        /// Reply "scout:" id ":" its limit (field 6 of its record).
        /// </summary>
        static string Scout(Req r)
        {
            var p = r.Player();
            if (p.Gia < ScoutPrice) throw new HttpError(409, "too few gia for a scout");
            var ids = File.ReadAllLines(Path.Combine(CsvFolder(), "chara_sets.csv")).Where(l => l.Trim() != "").Select(l => l.Split('&')[0]).ToList();
            var id = ids[new Random().Next(ids.Count)];
            p.Gia -= ScoutPrice;
            var rec = p.Charas.FirstOrDefault(c => c.Split(',')[0] == id);
            if (rec == null) p.Charas.Add(rec = Store.NewChara(long.Parse(id)));
            else { var f = rec.Split(','); f[6] = "" + (int.Parse(f[6]) + 1); p.Charas[p.Charas.IndexOf(rec)] = rec = string.Join(",", f); }
            return "scout:" + id + ":" + rec.Split(',')[6];
        }

        public const long AdCoins = 100;   // a watched rewarded ad (menu 556)

        /// <summary>housyuu.php (uuid): a rewarded ad was watched: credits AdCoins gia. Reply "housyuu:" the coins.</summary>
        static string AdReward(Req r)
        {
            r.Player().Gia += AdCoins;
            return "housyuu:" + AdCoins;
        }

        /// <summary>set_degree.php (uuid, degree): the title shown (1..). Reply "set_degree:" degree.</summary>
        static string SetDegree(Req r)
        {
            var p = r.Player();
            var d = r.NeedInt("degree");
            if (d < 1) throw new HttpError(400, "degree must be 1 or more");
            p.Degree = (int)d;
            return "set_degree:" + d;
        }

        /// <summary>
        /// life_protection.php (uuid, gia = the price, 800): every life back for that many gia.
        /// Reply "life_protection:" lives ":" gia left, or "life_gia_out:" gia when too few.
        /// </summary>
        static string LifeProtection(Req r)
        {
            var p = r.Player();
            if (!PayRecovery(r, p)) return "life_gia_out:" + p.Gia;
            for (int i = 0; i < p.LifeRecoverAt.Count; i++) p.LifeRecoverAt[i] = 0;
            return "life_protection:" + Store.Lives(p) + ":" + p.Gia;
        }

        /// <summary>A life recovery (lives or event lives) costs 800 gia: paid if the player has them, else false.</summary>
        static bool PayRecovery(Req r, Player p)
        {
            if (r.NeedInt("gia") != 800) throw new HttpError(400, "a life recovery costs 800 gia");
            if (p.Gia < 800) return false;
            p.Gia -= 800;
            return true;
        }

        /// <summary>
        /// player_degree.php (uuid): the player's titles and rank-up exams, from CSV/degree_data.csv
        /// ("id@name@kind@need@image": kind 1 stages cleared, 2 exams passed) and CSV/position_data.csv
        /// ("id@name@exam@stage needed@name_en"). Reply "player_degree:" title shown "@" earned 1/0 joined '&'
        /// ":" each exam 2 passed, 1 open, 0 locked, joined ',' ":" today's two challenges, 1 used (an exam lost today) else 0
        /// ":" rank (exams passed) ":" the stage row of the last stage cleared (the exam replays it).
        /// </summary>
        static string PlayerDegree(Req r)
        {
            var p = r.Player();
            var folder = CsvFolder();
            var earned = File.ReadAllLines(Path.Combine(folder, "degree_data.csv")).Where(l => l.Trim() != "").Select(l =>
            {
                var f = l.Split('@');
                return (f[2] == "2" ? p.RankupClear : p.StageClear) >= long.Parse(f[3]) ? "1" : "0";
            });
            var exams = File.ReadAllLines(Path.Combine(folder, "position_data.csv")).Where(l => l.Trim() != "").Select((l, i) =>
                p.RankupClear > i ? "2" : p.StageClear >= long.Parse(l.Split('@')[3]) ? "1" : "0");
            var row = StageRow(folder, p.StageClear) ?? "";
            var lost = p.ExamDays.Count(d => d == Store.Today());
            var challenges = (lost > 0 ? "1" : "0") + "," + (lost > 1 ? "1" : "0");
            return "player_degree:" + p.Degree + "@" + string.Join("&", earned) + ":" + string.Join(",", exams) + ":" + challenges + ":" + p.RankupClear + ":" + row;
        }
    }
}
