// Stand-in for the game's server (not the real one): the reply for each path.
// The table is keyed by the last segment of the path (the file name, e.g. "check_setup.php";
// for a path ending in '/', its last folder, e.g. "mail"), so /setup/returns/x.php and
// /setup/egios_returns/x.php get the same handler. To serve a new path, add one line to Table
// and one method that reads the fields its sender posts and returns the text its reader parses.
// A handler throws HttpError (400 missing/bad field, 409 not possible) when it cannot serve.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GameServer
{
    public static partial class Handlers
    {
        // each area adds its own paths from a file of its own (Handlers.Menu.cs, Handlers.Events.cs)
        static Handlers() { AddMenu(Table); AddEvents(Table); }
        static partial void AddMenu(Dictionary<string, Func<Req, string>> table);
        static partial void AddEvents(Dictionary<string, Func<Req, string>> table);

        public static readonly Dictionary<string, Func<Req, string>> Table = new Dictionary<string, Func<Req, string>>
        {
            // title
            ["check_setup.php"] = CheckSetup,
            ["add_setup.php"] = AddSetup,
            ["chara_datas.php"] = CharaDatas,
            // stage (puzzle_main)
            ["game_start_life.php"] = GameStartLife,
            ["time_stamp.php"] = TimeStamp,
            ["life_timer.php"] = LifeTimer,
            ["item.php"] = ItemSave,
            ["item_play.php"] = ItemPlay,
            ["chara_datas_save.php"] = CharaSave,
            ["continue.php"] = Continue,
            ["gameend_gia2.php"] = GameEnd,
            ["gameend_event_gia.php"] = GameEnd,
            ["gameend_rankup_gia.php"] = GameEnd,
            // shop (shop_set, menu): a store receipt cannot be validated here
            ["shop_return.php"] = ShopReturn,
            ["shop_return_a.php"] = ShopReturn,
            ["shop_return2.php"] = ShopReturn,
            ["shop_return_a2.php"] = ShopReturn,
        };

        // ---------------- title ----------------

        /// <summary>
        /// check_setup.php. With check_add and check_pass (title's migration, encrypted): the account with
        /// that ID and password, else "err_agent:". With only uuid: that player (a new uuid gets a fresh record;
        /// an empty one gets a new uuid). Reader (title.HttpPost): "player:" split ':' then ',' with the uuid in field 6.
        /// </summary>
        static string CheckSetup(Req r)
        {
            Player p;
            if (r.Has("check_add") || r.Has("check_pass"))
            {
                var id = Rj256.Decrypt("check_add", r.Need("check_add")).Trim();
                var pass = Rj256.Decrypt("check_pass", r.Need("check_pass"));
                p = r.Store.FindById(id);
                if (id == "" || p == null || p.Password != pass) return "err_agent:" + (p == null ? "unknown_id" : "wrong_password");
            }
            else
            {
                var uuid = r.Need("uuid").Trim();
                p = r.Store.GetOrCreate(uuid != "" ? uuid : Guid.NewGuid().ToString("N"));
            }
            return PlayerRecord(p);
        }

        /// <summary>"player:" name,gia,lives,item_shots,chara_id,stage_clear,uuid,migration_id,scout_tickets ":" items held "item_id,count" joined by '@' (as item_save:)</summary>
        static string PlayerRecord(Player p) =>
            "player:" + string.Join(",", p.Name, p.Gia, Store.Lives(p), p.ItemShots, p.CharaId, p.StageClear, p.Uuid, p.Id, p.ScoutTickets)
            + ":" + string.Join("@", p.Items.Select(i => i.Key + "," + i.Value));

        /// <summary>
        /// add_setup.php (menu's migration setting): uuid, check_add (the ID shown, may be empty), check_pass,
        /// both encrypted. Registers the ID (a new 8-digit one if none was sent) and password for the uuid.
        /// No reader yet in the first commit: answers "add_setup:ID".
        /// </summary>
        static string AddSetup(Req r)
        {
            var p = r.Player();
            var id = Rj256.Decrypt("check_add", r.Need("check_add")).Trim();
            var pass = Rj256.Decrypt("check_pass", r.Need("check_pass"));
            if (pass == "" || pass.Length > 8) return "add_setup:" + p.Id;   // refused (1 to 8 characters): the ID as it stands, nothing registered
            if (id == "") id = p.Id;
            if (id == "")
            {
                var rnd = new Random();
                do id = rnd.Next(10000000, 100000000).ToString(); while (r.Store.FindById(id) != null);
            }
            var owner = r.Store.FindById(id);
            if (owner != null && owner != p) throw new HttpError(409, "ID " + id + " belongs to another player");
            p.Id = id;
            p.Password = pass;
            return "add_setup:" + id;
        }

        /// <summary>chara_datas.php (uuid). Reader (menu.chara_load): "chara:" records joined by '@', fields split ','.</summary>
        static string CharaDatas(Req r) => "chara:" + string.Join("@", r.Player().Charas);

        // ---------------- stage ----------------

        /// <summary>
        /// game_start_life.php (uuid, event_stages, rankup_stages): a normal stage takes a life when play starts.
        /// Reader: "start_life:" (lives left) or "start_out:" (none left).
        /// </summary>
        static string GameStartLife(Req r)
        {
            var p = r.Player();
            p.StageGia = 0;   // a new play: none of its gia credited yet
            if (r.OptInt("event_stages") > 0 || r.OptInt("rankup_stages") > 0) return "start_life:" + Store.Lives(p);
            if (!Store.TakeLife(p)) return "start_out:0";
            p.LifeTakenAtStart = true;
            return "start_life:" + Store.Lives(p);
        }

        /// <summary>
        /// time_stamp.php (uuid, unlimi 1=unlimited/2, time_stamp, event_stages?, rankup_stages?): a play was lost;
        /// takes a life unless unlimited, an event/rank-up stage, or already taken at start; a rank-up exam lost uses one of the day's challenges.
        /// Reader (puzzle_main): "time_stamp:" + 5 life records "slot,there(1/0),recover_unix_time" joined by '@'
        /// (field 2 empty when the life is there) + ":" + server unix time.
        /// </summary>
        static string TimeStamp(Req r)
        {
            var p = r.Player();
            bool special = r.OptInt("event_stages") > 0 || r.OptInt("rankup_stages") > 0;
            if (r.Opt("unlimi", "2") != "1" && !special && !p.LifeTakenAtStart) Store.TakeLife(p);
            if (r.OptInt("rankup_stages") > 0) p.ExamDays.Add(Store.Today());
            p.LifeTakenAtStart = false;
            long now = Store.Now();
            var records = p.LifeRecoverAt.Select((t, i) => (i + 1) + "," + (t <= now ? "1," : "0," + t));
            return "time_stamp:" + string.Join("@", records) + ":" + now;
        }

        /// <summary>life_timer.php (uuid, time_stamp). Reader (puzzle_main): "life_check:" lives.</summary>
        static string LifeTimer(Req r) => "life_check:" + Store.Lives(r.Player());

        /// <summary>
        /// item.php (uuid, setPlayerItem, item_setcheck1..5 = the item id chosen in that slot or 0):
        /// uses one of each chosen item. Reader (puzzle_main): "item_save:" records "item_id,count" joined by '@'.
        /// </summary>
        static string ItemSave(Req r)
        {
            var p = r.Player();
            r.NeedInt("setPlayerItem");
            var used = new List<string>();
            for (int k = 1; k <= 5; k++)
            {
                var id = r.NeedInt("item_setcheck" + k);
                if (id <= 0) continue;
                p.Items.TryGetValue("" + id, out var have);
                if (have <= 0) throw new HttpError(409, "no item " + id + " left");
                p.Items["" + id] = have - 1;
                used.Add(id + "," + (have - 1));
            }
            return "item_save:" + string.Join("@", used);
        }

        /// <summary>item_play.php (uuid): uses one in-stage item shot. Reader (puzzle_main): "item_go:" (shots left).</summary>
        static string ItemPlay(Req r)
        {
            var p = r.Player();
            if (p.ItemShots <= 0) throw new HttpError(409, "no item shot left");
            p.ItemShots--;
            return "item_go:" + p.ItemShots;
        }

        /// <summary>chara_datas_save.php (uuid, charaD = one record). Reader (puzzle_main): "chara_save:".</summary>
        static string CharaSave(Req r)
        {
            var p = r.Player();
            var id = SaveChara(p, r.Need("charaD"));
            return "chara_save:" + id;
        }

        /// <summary>Store a character record as the client sent it, in place of the one with the same id; its level
        /// (field 3) from its exp (field 4): the first row of CSV/emprical_value (level,needed,total) whose total is above it.</summary>
        static string SaveChara(Player p, string record)
        {
            var f = record.Split(',');
            if (f.Length < 7 || !int.TryParse(f[0], out var id) || id <= 0 || !long.TryParse(f[4], out var exp))
                throw new HttpError(400, "charaD is not a character record: " + record);
            var levels = File.ReadAllLines(Path.Combine(CsvFolder(), "emprical_value.csv")).Where(l => l.Trim() != "").Select(l => l.Split(',')).ToList();
            f[3] = (levels.FirstOrDefault(l => long.Parse(l[2]) > exp) ?? levels.Last())[0];
            record = string.Join(",", f);
            int at = p.Charas.FindIndex(c => c.Split(',')[0] == f[0]);
            if (at >= 0) p.Charas[at] = record; else p.Charas.Add(record);
            p.CharaId = id;
            return f[0];
        }

        /// <summary>
        /// continue.php (uuid, gia = the price, get_gia_total = the gia picked up in the stage so far, which the stage counts
        /// in its own before it asks: credited here, so not again at its end). Reader (puzzle_main): "continue:" (gia left) or "not_continue:" (gia).
        /// </summary>
        static string Continue(Req r)
        {
            var p = r.Player();
            var price = r.NeedInt("gia");
            if (price < 0) throw new HttpError(400, "negative price");
            var got = r.OptInt("get_gia_total");
            p.Gia += got - p.StageGia;
            p.StageGia = got;
            if (p.Gia < price) return "not_continue:" + p.Gia;
            p.Gia -= price;
            return "continue:" + p.Gia;
        }

        /// <summary>
        /// gameend_gia2.php / gameend_event_gia.php / gameend_rankup_gia.php (uuid, getcoin, charaD, getItem_set
        /// "type,count@...", stage_id; event: event_check, event_stageid, add_type_count, add_setup_count (the score);
        /// rank-up: rankup_check). Stage cleared: adds the coins and items, saves the character, gives back a life
        /// taken at start. Reader (puzzle_main): "get_gia:" split ':' =
        ///   [1] gia now, [2] event ranking "rank,name,score,chara,degree,position,rank" joined by '@' (self first, then 5),
        ///   [3] "score,best before" (event), [4] event items (none here), [5] "1" event over else "0", [6] event seconds left.
        /// </summary>
        static string GameEnd(Req r)
        {
            var p = r.Player();
            var coins = r.NeedInt("getcoin");
            if (coins < 0) throw new HttpError(400, "negative getcoin");
            p.Gia += coins - p.StageGia;   // the picked-up gia that a continue credited already
            var chara = r.Opt("charaD");
            if (chara != "") SaveChara(p, chara);
            foreach (var got in r.Opt("getItem_set").Split(new[] { '@' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var f = got.Split(',');
                if (f.Length < 2 || !long.TryParse(f[1], out var n)) throw new HttpError(400, "getItem_set entry " + got);
                p.Credit(f[0], n);
            }
            if (r.OptInt("event_check") <= 0 && r.OptInt("rankup_check") <= 0) p.StageClear = Math.Max(p.StageClear, r.OptInt("stage_id"));
            p.RankupClear = Math.Max(p.RankupClear, r.OptInt("rankup_check"));
            if (p.LifeTakenAtStart) Store.GiveLifeBack(p);
            p.LifeTakenAtStart = false;

            string ranking = "", scores = "";
            long over = 0, left = 0;
            if (r.OptInt("event_check") > 0)
            {
                var ev = r.Need("event_stageid");
                var score = r.OptInt("add_setup_count");
                p.EventBest.TryGetValue(ev, out var best);
                scores = score + "," + best;
                p.EventBest[ev] = Math.Max(score, best);
                ranking = EventRanking(r.Store, ev, p);
                if (!r.Store.EventEnds.TryGetValue(ev, out var end)) r.Store.EventEnds[ev] = end = Store.Now() + Store.EventSeconds;
                left = Math.Max(0, end - Store.Now());
                over = left == 0 ? 1 : 0;
            }
            return "get_gia:" + p.Gia + ":" + ranking + ":" + scores + "::" + over + ":" + left;
        }

        /// <summary>The event's standing: the player's own record, then the top 5 (empty places have no name and score 0).</summary>
        static string EventRanking(Store s, string ev, Player me)
        {
            var order = s.Players.Values.Where(p => p.EventBest.ContainsKey(ev))
                .OrderByDescending(p => p.EventBest[ev]).ToList();
            string Rec(Player p, int rank) => p == null
                ? rank + ",,0,1,0,0," + rank
                : rank + "," + p.Name + "," + p.EventBest[ev] + "," + p.CharaId + ",0,0," + rank;
            var recs = new List<string> { Rec(me, order.IndexOf(me) + 1) };
            for (int i = 0; i < 5; i++) recs.Add(Rec(i < order.Count ? order[i] : null, i + 1));
            return string.Join("@", recs);
        }

        // ---------------- shop ----------------

        /// <summary>
        /// shop_return*.php (uuid, receipt, signature?, item_record?): a purchase confirmation. A store receipt
        /// cannot be validated here, so it is answered as not validated. Reader (shop_set): "shop_err:".
        /// </summary>
        static string ShopReturn(Req r)
        {
            r.Player();
            if (r.Need("receipt") == "") throw new HttpError(400, "empty receipt");
            return "shop_err:receipt_not_validated";
        }
    }
}
