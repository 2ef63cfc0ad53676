// Stand-in for the game's server (not the real one): the menu's server-fed screens (mail and presents, news, login bonus, the event).
// Replies are read by menu.events_reply (src/Assets/Scripts/menu.server_screens.cs): prefix, then ':' fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GameServer
{
    /// <summary>One mail in a player's box: a notice, or a present with items ("id,count&id,count"; ids 1-5 items, 6 coins, 7 scout tickets).</summary>
    public class Mail
    {
        public long Id;
        public string Title = "";
        public string Text = "";
        public string Items = "";   // "" = no present
        public long Image;          // 0 = no image (/setup/mail/{Image}/image.png)
        public long Date;           // unix time sent
        public bool Read;
        public bool Taken;
    }

    /// <summary>One news article (the menu's news screen).</summary>
    public class News
    {
        public long Id;
        public string Title = "";
        public string Text = "";
        public int Type;            // 4, 5: an event banner over the text (menu.new_setup)
        public int Banner;          // 1 the twitter button, 2 an image (/setup/returns/news/{Id}/image.png)
    }

    public static partial class Handlers
    {
        static partial void AddEvents(Dictionary<string, Func<Req, string>> table)
        {
            table["egios_mail_sets2.php"] = MailSets;
            table["egios_mail_setup.php"] = MailSetup;
            table["egios_mail_mains_text.php"] = MailText;
            table["egios_mail_mains_item.php"] = MailItem;
            table["egios_mail_getitem.php"] = MailGetItem;
            table["egios_mail_ollgetitem.php"] = MailAllGetItem;
            table["new_data_check.php"] = NewsText;
            table["news_list.php"] = NewsTitles;
            table["login_bonus.php"] = LoginBonus;
            table["image.png"] = r => "";   // /setup/mail/{id}/image.png: a blank image
            table["event_data.php"] = EventData;
            table["event_life_protection.php"] = EventLifeProtection;
            // an event stage lost takes an event life; an event stage cleared moves the event on
            var stamp = table["time_stamp.php"];
            table["time_stamp.php"] = r => { if (r.OptInt("event_stages") > 0) TakeEventLife(r.Player()); return stamp(r); };
            var end = table["gameend_event_gia.php"];
            table["gameend_event_gia.php"] = r => { var reply = end(r); if (r.OptInt("event_check") > 0) r.Player().EventCleared++; return reply; };
        }

        /// <summary>The player's mail box, newest first; a new player finds a welcome notice and a present in it.</summary>
        public static List<Mail> MailBox(Player p)
        {
            if (p.Mails == null)
            {
                long now = Store.Now();
                p.Mails = new List<Mail>
                {
                    new Mail { Id = 1, Title = "Welcome", Text = "Welcome to the game!", Date = now },
                    new Mail { Id = 2, Title = "A present", Text = "A present for you: coins and a scout ticket.", Items = "6,5000&7,1", Date = now },
                };
            }
            return p.Mails.OrderByDescending(m => m.Id).ToList();
        }

        public const long LoginCoins = 300;   // the daily bonus: coins
        public const int StampCardDays = 30;  // the event stamp card's days; every 5th stamp gives a scout ticket

        /// <summary>
        /// login_bonus.php (uuid): on the first call of a new day (UTC) credits the daily coins and stamps the event card
        /// (a scout ticket every 5th stamp). Reply "login_bonus:" new_day(1/0) ":" type,count (1 = coins) ":" stamp days
        /// ":" the stamp's item "has,type,count" (type 3 = a scout ticket).
        /// </summary>
        static string LoginBonus(Req r)
        {
            var p = r.Player();
            var today = Store.Today();
            bool newDay = p.LoginDay != today;
            int stamp = (p.LoginDays + (newDay ? 1 : 0) - 1) % StampCardDays + 1;
            bool ticket = stamp % 5 == 0;
            if (newDay)
            {
                p.LoginDay = today;
                p.LoginDays++;
                p.Gia += LoginCoins;
                if (ticket) p.ScoutTickets++;
            }
            return "login_bonus:" + (newDay ? 1 : 0) + ":1," + LoginCoins + ":" + stamp + ":" + (ticket ? "1,3,1" : "0,0,0");
        }

        public const int EventId = 1;             // the event running (menu.event_id_num, puzzle_main.event_stages)
        public const int EventType = 3;           // 3 = a score event (back_event_types), else an item event
        public const int EventStageCount = 10;    // the event screen's stages (stage_1 .. stage_10)
        public const int EventLives = 3;
        public const long EventLifeSeconds = 2 * 3600;   // lost event lives all come back 2 hours after the first was lost

        /// <summary>The stages the event plays: the shipped stage rows (CSV/stage_data.csv) that have a stage file, in order.</summary>
        public static List<long> EventStageIds()
        {
            var folder = CsvFolder();
            return File.ReadAllLines(Path.Combine(folder, "stage_data.csv")).Where(l => l.Trim() != "")
                .Select(l => long.Parse(l.Split(',')[0]))
                .Where(id => File.Exists(Path.Combine(folder, "stages", "stage" + id + ".txt"))).ToList();
        }

        /// <summary>Event lives left now (lost ones come back together at EventLivesBackAt).</summary>
        public static int EventLivesLeft(Player p)
        {
            if (p.EventLivesLost > 0 && Store.Now() >= p.EventLivesBackAt) p.EventLivesLost = 0;
            return EventLives - p.EventLivesLost;
        }

        static void TakeEventLife(Player p)
        {
            if (EventLivesLeft(p) == 0) return;
            if (p.EventLivesLost == 0) p.EventLivesBackAt = Store.Now() + EventLifeSeconds;
            p.EventLivesLost++;
        }

        /// <summary>
        /// The event's standing from the best scores that gameend_event_gia.php keeps (per event_stageid): a player's score is
        /// the sum over the event's stages. Rows "rank,name,score,charaId,degreeId,positionId,rank after" joined by '@' (the place
        /// after the climb last: the ranking shows it): the player's own first (unranked: last place, score 0), then list rows 1..50
        /// as the menu climbs them (menu.setup_ranking): the others in their places, the player's own row climbing from row
        /// place+10 to its place, and the ten rows it passes each one place down after; row place+10 holds the row the climb moves
        /// down onto it (the one above it) at its new place (empty places have no name, score 0).
        /// </summary>
        public static string EventStanding(Store s, Player me)
        {
            var keys = EventStageIds().Select(id => "" + id).ToList();
            long Score(Player p) => keys.Sum(k => p.EventBest.TryGetValue(k, out var b) ? b : 0);
            var order = s.Players.Values.Where(p => keys.Any(p.EventBest.ContainsKey)).OrderByDescending(Score).ToList();
            string Rec(Player p, int rank, int after) => rank + "," + p.Name.Replace(",", " ").Replace("@", " ").Replace(":", " ") + "," + Score(p) + "," + p.CharaId
                + "," + p.Degree + "," + Math.Min(p.RankupClear, File.ReadAllLines(Path.Combine(CsvFolder(), "position_data.csv")).Count(l => l.Trim() != ""))
                + "," + after;
            int mine = order.IndexOf(me), place = mine < 0 ? order.Count + 1 : mine + 1;
            order.Remove(me);
            var recs = new List<string> { Rec(me, place, place) };
            for (int i = 0; i < 50; i++)
            {
                int k = i < place + 9 ? i : i - 1, after = i >= place - 1 && i < place + 9 ? i + 2 : i + 1;
                recs.Add(k < order.Count ? Rec(order[k], i + 1, after) : (i + 1) + ",,0,1,0,0," + after);
            }
            return string.Join("@", recs);
        }

        /// <summary>
        /// event_data.php (uuid): the event screen. Reply "event_data:" event id ":" type ":" the next event stage (1..10)
        /// ":" its stage row (CSV/stage_data.csv; event stage n plays the n-th shipped stage, round and round) ":" event lives
        /// ":" seconds until they come back (0 = all there) ":" the player's "score@item&item&item&item&item" (no items kept here)
        /// ":" the standing (EventStanding).
        /// </summary>
        static string EventData(Req r)
        {
            var p = r.Player();
            var ids = EventStageIds();
            if (ids.Count == 0) throw new HttpError(409, "no stage shipped for the event");
            int next = p.EventCleared % EventStageCount + 1;
            var row = StageRow(CsvFolder(), ids[(next - 1) % ids.Count]);
            int lives = EventLivesLeft(p);
            long wait = lives < EventLives ? p.EventLivesBackAt - Store.Now() : 0;
            var standing = EventStanding(r.Store, p);
            return "event_data:" + EventId + ":" + EventType + ":" + next + ":" + row + ":" + lives + ":" + wait
                + ":" + standing.Split('@')[0].Split(',')[2] + "@0&0&0&0&0:" + standing;
        }

        /// <summary>
        /// event_life_protection.php (uuid, gia = the price, 800): every event life back for that many gia.
        /// Reply "event_life_protection:" lives ":" gia left, or "life_gia_out:" gia when too few.
        /// </summary>
        static string EventLifeProtection(Req r)
        {
            var p = r.Player();
            if (!PayRecovery(r, p)) return "life_gia_out:" + p.Gia;
            p.EventLivesLost = 0;
            return "event_life_protection:" + EventLives + ":" + p.Gia;
        }

        /// <summary>The server's news list; a new store holds one article.</summary>
        public static List<News> NewsList(Store s)
        {
            if (s.News == null)
                s.News = new List<News> { new News { Id = 1, Title = "Welcome", Text = "The game has opened. Enjoy the puzzles!" } };
            return s.News;
        }

        /// <summary>news_list.php: the list. Reply "news_list:" records "id@title@type@banner" joined by "%&".</summary>
        static string NewsTitles(Req r) =>
            "news_list:" + string.Join("%&", NewsList(r.Store).Select(n => n.Id + "@" + n.Title.Replace("@", " ").Replace("%&", " ") + "@" + n.Type + "@" + n.Banner));

        /// <summary>new_data_check.php (news = article id): the article. Reply "news_text:" text; 409 for an unknown id.</summary>
        static string NewsText(Req r)
        {
            var id = r.NeedInt("news");
            var n = NewsList(r.Store).FirstOrDefault(x => x.Id == id);
            if (n == null) throw new HttpError(409, "no news " + id);
            return "news_text:" + n.Text;
        }

        static Mail FindMail(Player p, string id)
        {
            var m = MailBox(p).FirstOrDefault(x => "" + x.Id == id.Trim());
            if (m == null) throw new HttpError(409, "no mail " + id);
            return m;
        }

        /// <summary>A mail's items as the screens read them: "count@id,n&id,n" ("0@" when none or taken).</summary>
        public static string MailItems(Mail m) =>
            m.Items == "" || m.Taken ? "0@" : m.Items.Split('&').Length + "@" + m.Items;

        /// <summary>Titles of the mails named, as mail_listData: records "id@title@read" joined by "%&".</summary>
        static string MailTitles(IEnumerable<Mail> ms) =>
            string.Join("%&", ms.Select(m => m.Id + "@" + m.Title.Replace("@", " ").Replace(":", " ") + "@" + (m.Read ? 1 : 0)));

        /// <summary>
        /// egios_mail_sets2.php (uuid): the box. Reply "mail_sets:" records "id@id@date@image" joined by ','
        /// (player_mail_list) ":" the titles of the first five (mail_listData).
        /// </summary>
        static string MailSets(Req r)
        {
            var box = MailBox(r.Player());
            return "mail_sets:" + string.Join(",", box.Select(m => m.Id + "@" + m.Id + "@" + m.Date + "@" + m.Image))
                + ":" + MailTitles(box.Take(5));
        }

        /// <summary>egios_mail_setup.php (uuid, check_list "id,id,..": one page). Reply "mail_setup:" titles.</summary>
        static string MailSetup(Req r)
        {
            var p = r.Player();
            var ids = r.Need("check_list").Split(',').Where(s => s.Trim() != "");
            return "mail_setup:" + MailTitles(ids.Select(id => FindMail(p, id)));
        }

        /// <summary>egios_mail_mains_text.php (uuid, check_list = mail id, open_mails): marks it read. Reply "mail_text:" text.</summary>
        static string MailText(Req r)
        {
            var m = FindMail(r.Player(), r.Need("check_list"));
            m.Read = true;
            return "mail_text:" + m.Text;
        }

        /// <summary>egios_mail_mains_item.php (uuid, check_list = mail id). Reply "mail_item:" count@items.</summary>
        static string MailItem(Req r) => "mail_item:" + MailItems(FindMail(r.Player(), r.Need("check_list")));

        /// <summary>Credits a mail's items to the player (1-5 items, 6 coins, 7 scout tickets) and marks it taken.</summary>
        public static void TakeMail(Player p, Mail m)
        {
            if (m.Items == "" || m.Taken) return;
            foreach (var it in m.Items.Split('&'))
            {
                var f = it.Split(',');
                p.Credit(f[0], long.Parse(f[1]));
            }
            m.Taken = true;
        }

        /// <summary>egios_mail_getitem.php (uuid, check_list = mail id): takes its present. Reply "mail_getitem:" what was taken ("0@0,0", item 0, when nothing is left, as receive all).</summary>
        static string MailGetItem(Req r)
        {
            var p = r.Player();
            var m = FindMail(p, r.Need("check_list"));
            var got = MailItems(m);
            if (got == "0@") return "mail_getitem:0@0,0";
            TakeMail(p, m);
            return "mail_getitem:" + got;
        }

        /// <summary>egios_mail_ollgetitem.php (uuid): takes every present. Reply "mail_ollgetitem:" the sums, as count@items ("0@0,0", item 0, when nothing is left: the reader reads one entry).</summary>
        static string MailAllGetItem(Req r)
        {
            var p = r.Player();
            var sums = new SortedDictionary<int, long>();
            foreach (var m in MailBox(p).Where(m => MailItems(m) != "0@"))
            {
                foreach (var it in m.Items.Split('&'))
                {
                    var f = it.Split(',');
                    int id = int.Parse(f[0]);
                    sums[id] = (sums.TryGetValue(id, out var c) ? c : 0) + long.Parse(f[1]);
                }
                TakeMail(p, m);
            }
            return "mail_ollgetitem:" + sums.Count + "@" + (sums.Count == 0 ? "0,0" : string.Join("&", sums.Select(s => s.Key + "," + s.Value)));
        }
    }
}
