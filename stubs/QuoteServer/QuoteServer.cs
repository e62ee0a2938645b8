// Stands in for the quote servers GalriNix asks (Yahoo finance: history, quotes.csv, index member
// lists, index overviews, ECN and realtime pages; Consors; Bundesbank and Federal Reserve series;
// MSN money fundamentals). It listens on this machine only and answers from the data files in its Data
// folder: the program's setting SocketDownload.QuoteServer sends http://QuoteServer/<host><path>.
// Answers are ASCII, without chunking, and the connection is closed after each answer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace QuoteServer
{
	/// <summary>
	/// The stand-in server: Start() listens on 127.0.0.1, each request is looked up in the data
	/// files (shares.csv, indexes.csv, history/, series/, fundamentals/) and answered.
	/// </summary>
	public class QuoteServer
	{
		static readonly CultureInfo us = CultureInfo.GetCultureInfo("en-US");
		static readonly CultureInfo de = CultureInfo.GetCultureInfo("de-DE");
		readonly string data;
		TcpListener listener;

		/// <param name="dataFolder">Folder holding shares.csv, indexes.csv and the history, series
		/// and fundamentals folders.</param>
		public QuoteServer(string dataFolder)
		{
			data = dataFolder;
		}

		/// <summary>The port listened on (a free one when 0 was asked for).</summary>
		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

		public static void Main(string[] args)
		{
			QuoteServer server = new QuoteServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QuoteServerData"));
			server.Start(args.Length > 0 ? int.Parse(args[0]) : 8642);
			Console.WriteLine("Quote server on 127.0.0.1:" + server.Port + "; set QuoteServer=127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>Listens on 127.0.0.1:port (0: a free port) and serves on a background thread.</summary>
		public void Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread t = new Thread(Serve);
			t.IsBackground = true;
			t.Start();
		}

		public void Stop()
		{
			listener.Stop();
		}

		void Serve()
		{
			while (true)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(delegate { Answer(client); });
			}
		}

		void Answer(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				StringBuilder request = new StringBuilder();
				byte[] buffer = new byte[4096];
				while (!request.ToString().Contains("\r\n\r\n"))
				{
					int n = stream.Read(buffer, 0, buffer.Length);
					if (n <= 0) break;
					request.Append(Encoding.ASCII.GetString(buffer, 0, n));
				}
				string[] first = request.ToString().Split('\r')[0].Split(' ');
				string body = first.Length > 1 ? Page(first[1]) : null;
				string head = body == null ? "HTTP/1.0 404 Not Found" : "HTTP/1.0 200 OK";
				body = body ?? "Not found\n";
				byte[] bytes = Encoding.ASCII.GetBytes(head + "\r\nContent-Type: text/html\r\nContent-Length: "
					+ Encoding.ASCII.GetByteCount(body) + "\r\nConnection: close\r\n\r\n" + body);
				stream.Write(bytes, 0, bytes.Length);
			}
		}

		/// <summary>
		/// The answer to "/host[:port]/path?query", or null (404) for a page no server has.
		/// </summary>
		string Page(string target)
		{
			int slash = target.IndexOf('/', 1);
			string host = (slash < 0 ? target.Substring(1) : target.Substring(1, slash - 1)).Split(':')[0].ToLowerInvariant();
			string rest = slash < 0 ? "/" : target.Substring(slash);
			int q = rest.IndexOf('?');
			string path = q < 0 ? rest : rest.Substring(0, q);
			Dictionary<string, string> query = new Dictionary<string, string>();
			if (q >= 0)
				foreach (string pair in rest.Substring(q + 1).Split('&'))
				{
					string[] kv = pair.Split(new char[] { '=' }, 2);
					query[kv[0]] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
				}
			Func<string, string> arg = k => query.ContainsKey(k) ? query[k] : "";

			if (host.EndsWith("yahoo.com"))
			{
				if (path == "/") return "<html><head><title>Finance</title></head><body>Market overview</body></html>\n";
				if (path == "/table.csv") return History(arg("s"));
				if (path == "/d/quotes.csv") return QuotesCsv(arg("s"), arg("f"), host.StartsWith("de.") ? ';' : ',');
				if (path == "/q/cp") return IndexMembers(arg("s"), arg("c"));
				if (path == "/q/ecn") return Ecn(arg("s"));
				if (path == "/q/ls") return Realtime(arg("s"));
				if (path.StartsWith("/m") && path.EndsWith(".php")) return Overview(path.Substring(1, path.Length - 5));
			}
			if (host == "info.consors.de" && path == "/financeinfos/search.do") return Consors(arg("pattern"));
			if (host == "www.bundesbank.de") return Series(arg("tr"), true);
			if (host == "www.federalreserve.gov" && path.EndsWith(".txt")) return Series(Path.GetFileNameWithoutExtension(path), false);
			if (host.EndsWith("moneycentral.msn.com"))
			{
				string symbol = (arg("Symbol").Split(':').Last());
				if (path.EndsWith("compare.asp")) return MsnTenYear(symbol);
				if (arg("lstStatement") == "10YearSummary") return MsnAnnual(symbol);
				return MsnQuarters(symbol, arg("lstStatement"));
			}
			return null;
		}

		#region data files

		List<string[]> Table(string file, char sep)
		{
			string name = Path.Combine(data, file);
			if (!File.Exists(name)) return new List<string[]>();
			return File.ReadAllLines(name).Skip(1).Where(l => l.Trim() != "").Select(l => l.Split(sep)).ToList();
		}

		/// <summary>Symbol;Name;WKN of a share, by symbol, symbol without region or WKN; null if unknown.</summary>
		string[] Share(string key)
		{
			return Table("shares.csv", ';').FirstOrDefault(r => r[0] == key || r[2] == key || r[0].Split('.')[0] == key);
		}

		/// <summary>Date, open, high, low, close, volume, adjusted close; newest first.</summary>
		List<string[]> Rows(string symbol)
		{
			return Table(Path.Combine("history", symbol + ".csv"), ',')
				.OrderByDescending(r => DateTime.Parse(r[0], us)).ToList();
		}

		static double D(string s)
		{
			return double.Parse(s, us);
		}

		#endregion

		/// <summary>The history CSV, newest first; an unknown symbol gets the header alone.</summary>
		string History(string symbol)
		{
			StringBuilder sb = new StringBuilder("Date,Open,High,Low,Close,Volume,Adj Close\n");
			foreach (string[] r in Rows(symbol))
				sb.Append(string.Join(",", r) + "\n");
			return sb.ToString();
		}

		/// <summary>
		/// One line per symbol (s=A,B or s=@^INDEX for its members) with the fields f asks for;
		/// German hosts separate with ';' and write German numbers and dates.
		/// </summary>
		string QuotesCsv(string s, string f, char sep)
		{
			CultureInfo c = sep == ';' ? de : us;
			IEnumerable<string> symbols = s.StartsWith("@")
				? Table("indexes.csv", ';').Where(r => r[0] == s.Substring(1)).SelectMany(r => r[3].Split(' '))
				: s.Split(',');
			StringBuilder sb = new StringBuilder();
			foreach (string symbol in symbols)
			{
				List<string[]> rows = Rows(symbol);
				List<string> fields = new List<string>();
				for (int i = 0; i < f.Length; i++)
				{
					string code = f.Substring(i, i + 1 < f.Length && char.IsDigit(f[i + 1]) ? 2 : 1);
					i += code.Length - 1;
					if (code == "s") { fields.Add(symbol); continue; }
					if (rows.Count == 0) { fields.Add("N/A"); continue; }
					string[] r = rows[0];
					double close = D(r[4]), prev = rows.Count > 1 ? D(rows[1][4]) : close;
					DateTime date = DateTime.Parse(r[0], us);
					switch (code)
					{
						case "l1": case "l9": fields.Add(close.ToString("0.00", c)); break;
						case "d1": fields.Add(date.ToString(sep == ';' ? "dd.MM.yyyy" : "M/d/yyyy", us)); break;
						case "t1": case "t5": fields.Add(sep == ';' ? "17:35" : "4:00pm"); break;
						case "c1": case "c6": fields.Add((close - prev).ToString("+0.00;-0.00", c)); break;
						case "p4": fields.Add(((close - prev) * 100 / prev).ToString("+0.00;-0.00", c) + "%"); break;
						case "o": fields.Add(D(r[1]).ToString("0.00", c)); break;
						case "h": fields.Add(D(r[2]).ToString("0.00", c)); break;
						case "g": fields.Add(D(r[3]).ToString("0.00", c)); break;
						case "v": fields.Add(r[5]); break;
						case "b1": case "b3": fields.Add((close * 0.999).ToString("0.00", c)); break;
						case "a3": case "b2": fields.Add((close * 1.001).ToString("0.00", c)); break;
						default: fields.Add("N/A"); break;
					}
				}
				sb.Append(string.Join(sep.ToString(), fields) + "\n");
			}
			return sb.ToString();
		}

		/// <summary>
		/// The index's member list, 50 a page (c = page number), one table row a line.
		/// </summary>
		string IndexMembers(string index, string page)
		{
			int p = page == "" ? 0 : int.Parse(page);
			StringBuilder sb = new StringBuilder("<html><body><table class=\"yfnc_tableout1\">\n");
			foreach (string symbol in Table("indexes.csv", ';').Where(r => r[0] == index)
				.SelectMany(r => r[3].Split(' ')).Skip(50 * p).Take(50))
			{
				string[] share = Share(symbol);
				List<string[]> rows = Rows(symbol);
				string last = rows.Count > 0 ? D(rows[0][4]).ToString("0.00", us) : "N/A";
				sb.Append("<tr><td class=\"yfnc_tabledata1\"><b><a href=\"/q?s=" + symbol + "\">" + symbol
					+ "</a></b></td><td class=\"yfnc_tabledata1\"><small>" + share[1]
					+ "</small></td><td class=\"yfnc_tabledata1\" align=\"right\"><b>" + last
					+ "</b></td><td class=\"yfnc_tabledata1\" align=\"right\">" + (rows.Count > 0 ? rows[0][5] : "0")
					+ "</td></tr>\n");
			}
			return sb.Append("</table></body></html>\n").ToString();
		}

		/// <summary>
		/// The overview page of a region (m8 Germany ...): per index its name cell and four bold
		/// items (symbol, value with unit, change with percent, date), each on its own line.
		/// </summary>
		string Overview(string page)
		{
			List<string[]> indexes = Table("indexes.csv", ';').Where(r => r[2] == page).ToList();
			if (indexes.Count == 0) return null;
			StringBuilder sb = new StringBuilder("<html><body><table>\n<tr><td nowrap=\"nowrap\" align=\"left\" colspan=\"2\">\n<b>Indizes</b>\n");
			foreach (string[] index in indexes)
			{
				List<string[]> rows = Rows(index[0]);
				double close = D(rows[0][4]), prev = D(rows[1][4]);
				sb.Append("<td width=\"25%\" nowrap=\"nowrap\" align=\"left\" class=\"yfnc_tabledata1\">" + index[1] + "</td>\n"
					+ "<b>" + index[0] + "</b>\n<b>" + close.ToString("#,##0.00", de) + " Pt</b>\n<b>"
					+ (close - prev).ToString("+#,##0.00;-#,##0.00", de) + " ("
					+ ((close - prev) * 100 / prev).ToString("+0.00;-0.00", de) + "%)</b>\n<b>"
					+ DateTime.Parse(rows[0][0], us).ToString("dd.MM.yyyy", de) + "</b>\n");
			}
			return sb.Append("</tr></table></td></tr></table></body></html>\n").ToString();
		}

		/// <summary>The ECN page: time of the last trade, last price, bid and ask (en-US).</summary>
		string Ecn(string symbol)
		{
			List<string[]> rows = Rows(symbol);
			if (rows.Count == 0) return "<html><body>There are no results for " + symbol + "</body></html>\n";
			double close = D(rows[0][4]);
			return "<html><body><table>\n<tr><td class=\"yfnc_tablehead1\">Trade Time:</td><td class=\"yfnc_tabledata1\">"
				+ DateTime.Now.ToString("h:mmtt", us).ToLowerInvariant() + " ET</td></tr>\n"
				+ "<tr><td class=\"yfnc_tablehead1\">Last Trade:</td><td class=\"yfnc_tabledata1 yfi_last_trade\">"
				+ close.ToString("0.00", us) + "</td></tr>\n</table><table>\n"
				+ "<tr><td><price datum_id=\"b_0\">" + (close * 0.999).ToString("0.00", us) + "</price></td>"
				+ "<td><price datum_id=\"b_0\">" + (close * 1.001).ToString("0.00", us) + "</price></td></tr>\n"
				+ "</table></body></html>\n";
		}

		/// <summary>
		/// The realtime quote (socket): de.finance.yahoo.com /q/ls?s=SYM. One line
		/// <![CDATA[Mittelkurs:</td><td class=\"yfnc_tabledata1\"><b>76,59 EUR</b>]]> ... with the
		/// last price (the share's last close, German, and 4 trailing characters " EUR"); the class
		/// value is written with escaped quotes, two characters on each side, as the program's
		/// pattern reads it. An unknown symbol gets the not-found answer.
		/// </summary>
		string Realtime(string symbol)
		{
			List<string[]> rows = Rows(symbol);
			if (rows.Count == 0) return null;
			return "<html><body><table>\n<tr><td class=\\\"yfnc_tablehead1\\\">Mittelkurs:</td><td class=\\\"yfnc_tabledata1\\\"><b>"
				+ D(rows[0][4]).ToString("0.00", de) + " EUR</b> <nobr><small>" + DateTime.Now.ToString("HH:mm", de)
				+ " Uhr</small></nobr></td></tr>\n</table></body></html>\n";
		}

		/// <summary>
		/// The Consors quote page of a WKN (German numbers): last price, time and date of the last
		/// trade, bid and ask blocks with their sizes, volume of the day.
		/// </summary>
		string Consors(string wkn)
		{
			string[] share = Share(wkn);
			List<string[]> rows = share == null ? new List<string[]>() : Rows(share[0]);
			if (rows.Count == 0) return "<html><body>Keine Treffer f&uuml;r " + wkn + "</body></html>\n";
			double close = D(rows[0][4]);
			string date = DateTime.Parse(rows[0][0], us).ToString("dd.MM.yyyy", de);
			Func<string, double, string> block = (label, price) =>
				"<tr>\n<td valign=\"middle\" align=\"center\" class=\"h2\">" + label + "</td>\n"
				+ "<td valign=\"middle\" align=\"center\" class=\"h2\">" + price.ToString("0.00", de) + "</td>\n"
				+ "<td valign=\"middle\" align=\"center\">" + date + "</td>\n"
				+ "<td valign=\"middle\" align=\"center\">17:35</td>\n"
				+ "<td valign=\"middle\" align=\"center\" class=\"h2\">Anzahl</td>\n"
				+ "<td valign=\"middle\" align=\"center\">" + (long.Parse(rows[0][5]) / 1000) + "</td>\n</tr>\n";
			return "<html><body><table>\n<tr><td vAlign=center align=middle><FONT face=Arial size=4\n"
				+ "\t color=\"#000000\"><strong>" + close.ToString("0.00", de) + "</STRONG></FONT></TD></tr>\n"
				+ "<tr bgcolor=\"#eeeeee\">\n<td valign=\"middle\" align=\"center\">17:35</td>\n"
				+ "<td valign=\"middle\" align=\"center\">" + date + "</td>\n</tr>\n<tr bgcolor=\"#ffffff\">\n"
				+ "<td><span>Letzter Umsatz</span>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + (long.Parse(rows[0][5]) / 100) + "</td>\n"
				+ "<td><span>Tagesumsatz</span>&nbsp;&nbsp;&nbsp;&nbsp;" + rows[0][5] + "</td>\n</tr>\n"
				+ block("Bid", close * 0.999) + block("Ask", close * 1.001) + "</table></body></html>\n";
		}

		/// <summary>
		/// A Bundesbank series (5 header lines, "dd.MM.yyyy;3,25", "." missing) or a Federal
		/// Reserve one (10 header lines, "2008-01-15,3.25", "ND" missing), oldest first; an
		/// unknown code gets an empty answer.
		/// </summary>
		string Series(string code, bool bundesbank)
		{
			List<string[]> rows = Table(Path.Combine("series", code + ".csv"), ';');
			if (rows.Count == 0) return "";
			StringBuilder sb = new StringBuilder();
			int headerLines = bundesbank ? 5 : 10;
			for (int i = 0; i < headerLines; i++)
				sb.Append(i == 0 ? (bundesbank ? ";" : "\"Series Description\",") + code + "\n" : (bundesbank ? ";\n" : "\"\",\n"));
			foreach (string[] r in rows.OrderBy(r => r[0]))
			{
				DateTime date = DateTime.Parse(r[0], us);
				if (bundesbank)
					sb.Append(date.ToString("dd.MM.yyyy", de) + ";" + (r[1] == "" ? "." : D(r[1]).ToString(de)) + "\n");
				else
					sb.Append(date.ToString("yyyy-MM-dd", us) + "," + (r[1] == "" ? "ND" : r[1]) + "\n");
			}
			return sb.ToString();
		}

		#region MSN money fundamentals

		/// <summary>Period;Sales;EBIT;Depreciation;NetIncome;EPS;TaxRate;Assets;Liabilities;Shares;
		/// PE;PS;PB;BVPS;ROIC;CashFlow of a share; periods "2007" (years) or "2008Q2" (quarters).</summary>
		List<string[]> Fundamentals(string symbol, bool quarters)
		{
			string[] share = Share(symbol);
			if (share == null) return new List<string[]>();
			return Table(Path.Combine("fundamentals", share[0] + ".csv"), ';')
				.Where(r => r[0].Contains("Q") == quarters).OrderByDescending(r => r[0]).ToList();
		}

		/// <summary>The ten-year summary (German numbers): a table of PE, price/sales, price/book and
		/// one of book value per share and ROIC per year, one cell a line.</summary>
		string MsnTenYear(string symbol)
		{
			List<string[]> years = Fundamentals(symbol, false);
			StringBuilder sb = new StringBuilder("<html><body>\n<TABLE><TR><TD>Ten Year Summary</TD>\n");
			foreach (int[] cols in new int[][] { new int[] { 10, 11, 12 }, new int[] { 13, -1, 14 } })
			{
				sb.Append("</TR></TABLE><TABLE><TR>\n");
				foreach (string[] y in years)
				{
					sb.Append("<TD ALIGN=LEFT>12." + y[0] + "</TD>\n");
					foreach (int c in cols)
						sb.Append("<TD ALIGN=RIGHT>" + (c < 0 ? "-" : D(y[c]).ToString(de)) + "</TD>\n");
					sb.Append("</TR><TR>\n");
				}
			}
			return sb.Append("</TR></TABLE>\n</body></html>\n").ToString();
		}

		static string Row(string first, IEnumerable<string> cells)
		{
			return "<tr><td style=\"padding-right:5px;vertical-align:bottom\">" + first + "</td>"
				+ string.Concat(cells.Select(c => "<td>" + c + "</td>")) + "</tr>\n";
		}

		/// <summary>The ten-year statement: income rows (MM.YY, sales, EBIT, depreciation, net
		/// income, EPS, tax rate) and, after the "Current Assets" header, balance rows.</summary>
		string MsnAnnual(string symbol)
		{
			List<string[]> years = Fundamentals(symbol, false);
			StringBuilder sb = new StringBuilder("<html><body><table>\n");
			sb.Append(Row("Year", new[] { "Sales", "EBIT", "Depreciation", "Net Income", "EPS", "Tax Rate" }));
			foreach (string[] y in years)
				sb.Append(Row("12." + y[0].Substring(2), y.Skip(1).Take(6).Select(v => D(v).ToString("#,##0.00", us))));
			sb.Append(Row("Year", new[] { "Current Assets", "Current Liabilities", "Long Term Debt", "Shares Outstanding" }));
			foreach (string[] y in years)
				sb.Append(Row("12." + y[0].Substring(2), new[] { D(y[7]).ToString("#,##0.0", us), D(y[8]).ToString("#,##0.0", us), "-", D(y[9]).ToString("0.0", us) + " Mil" }));
			return sb.Append("</table></body></html>\n").ToString();
		}

		/// <summary>A quarterly statement (Income, Balance or CashFlow): the quarter header row,
		/// the period end dates, then one labelled row per figure, in millions (en-US).</summary>
		string MsnQuarters(string symbol, string statement)
		{
			List<string[]> quarters = Fundamentals(symbol, true);
			const string left = "<td style=\"width:230px;text-align:left\">", right = "<td style=\"width:80px;text-align:right\">";
			Func<string, Func<string[], string>, string> row = (label, value) =>
				"<tr class=\"r\">" + left + label + "</td>" + string.Concat(quarters.Select(qr => right + value(qr) + "</td>")) + "</tr>\n";
			Func<int, Func<string[], string>> col = i => qr => D(qr[i]).ToString("#,##0.0", us);
			StringBuilder sb = new StringBuilder("<html><body><table>\n");
			sb.Append(row("Fiscal Quarter", qr => qr[0].Replace("Q", " Q")).TrimEnd('\n'));
			sb.Append("<tr class=\"fh\">" + left + "Period End Date</td></tr>\n");
			if (statement == "Income")
				sb.Append(row("Total Revenue", col(1)) + row("Income Before Tax", col(2)) + row("Net Income", col(4)));
			else if (statement == "Balance")
				sb.Append(row("Total Assets", col(7)) + row("Total Liabilities", col(8))
					+ row("Total Equity", qr => (D(qr[7]) - D(qr[8])).ToString("#,##0.0", us)) + row("Total Common Shares Outstanding", col(9)));
			else
				sb.Append(row("Cash from Operating Activities", col(15)));
			return sb.Append("<tr class=\"e\"></tr></table></body></html>\n").ToString();
		}

		#endregion
	}
}
