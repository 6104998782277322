// Stand-in for the game's highscore server (not rebuilt here): a small HTTP listener on 127.0.0.1
// that keeps posted scores in memory with their time. "postScore?name=&score=&mode=&difficulty="
// stores one; "getScores?mode=&difficulty=&time=" answers "name~score~..." best first, for today
// (time 0), the last seven days (1), this month (2) or all time (3).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class HighscoreServer : IDisposable
{
	class Score
	{
		public string m_szName;
		public int m_iScore;
		public int m_iMode;
		public int m_iDifficulty;
		public DateTime m_Time;
	}

	readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
	readonly List<Score> m_Scores = new List<Score>();

	// Listens on a free loopback port.
	public HighscoreServer()
	{
		m_Listener.Start();
		Task.Run(Serve);
	}

	public string m_szURL
	{
		get { return "http://127.0.0.1:" + ((IPEndPoint)m_Listener.LocalEndpoint).Port + "/"; }
	}

	async Task Serve()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = await m_Listener.AcceptTcpClientAsync();
			}
			catch (Exception)
			{
				return;
			}
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				StreamReader reader = new StreamReader(stream);
				string szRequest = reader.ReadLine() ?? string.Empty;
				while (!string.IsNullOrEmpty(reader.ReadLine()))
				{
				}
				string[] parts = szRequest.Split(' ');
				string szStatus = "200 OK";
				string szBody;
				try
				{
					szBody = Answer(new Uri(new Uri(m_szURL), parts[1]));
				}
				catch (Exception e)
				{
					szStatus = "400 Bad Request";
					szBody = e.Message;
				}
				byte[] body = Encoding.UTF8.GetBytes(szBody);
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + szStatus + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(body, 0, body.Length);
			}
		}
	}

	string Answer(Uri uri)
	{
		Dictionary<string, string> query = new Dictionary<string, string>();
		foreach (string szPair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] pair = szPair.Split('=', 2);
			query[pair[0]] = Uri.UnescapeDataString(pair.Length > 1 ? pair[1].Replace('+', ' ') : string.Empty);
		}
		int iMode = int.Parse(query["mode"]);
		int iDifficulty = int.Parse(query["difficulty"]);
		lock (m_Scores)
		{
			if (uri.AbsolutePath == "/postScore")
			{
				m_Scores.Add(new Score { m_szName = query["name"].Replace("~", "-"), m_iScore = int.Parse(query["score"]), m_iMode = iMode, m_iDifficulty = iDifficulty, m_Time = DateTime.Now });
				return "OK";
			}
			if (uri.AbsolutePath != "/getScores")
				throw new ArgumentException("Unknown request " + uri.AbsolutePath);
			int iTime = int.Parse(query["time"]);
			DateTime now = DateTime.Now;
			IEnumerable<Score> scores = m_Scores.Where(score => score.m_iMode == iMode && score.m_iDifficulty == iDifficulty &&
				(iTime == 0 ? score.m_Time.Date == now.Date : iTime == 1 ? score.m_Time > now.AddDays(-7) : iTime == 2 ? score.m_Time.Year == now.Year && score.m_Time.Month == now.Month : true));
			return string.Join("~", scores.OrderByDescending(score => score.m_iScore).Select(score => score.m_szName + "~" + score.m_iScore));
		}
	}

	public void Dispose()
	{
		m_Listener.Stop();
	}
}
