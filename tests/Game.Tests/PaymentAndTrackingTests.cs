/*
 * Checks the purchase prompt in MainGame2 and the sales tracking requests sent from MainMenu.
 * DXCtrl.haveRunTime and haveBuy are set directly to reach the 300 s limit, and prompts are
 * counted in the log. The tracking test points HttpClient.DefaultProxy, which WWW's HttpClient
 * follows, at a local TCP listener that records each request line.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PaymentAndTrackingTests
{
	/// <summary>
	/// Splitting on the phrase gives one more piece than there are prompts, so a log without it
	/// counts 0.
	/// </summary>
	static int Prompts() { return Harness.Log.Split("payment prompt").Length - 1; }

	[Fact]
	public void AfterFiveMinutesUnboughtTheRefusedGameGoesBackToTheMenu()
	{
		Harness.Open("MainGame2");
		// 0.1 s short of 300, so the 0.2 s wait crosses the limit once.
		DXCtrl.haveRunTime = 299.9f;
		Harness.Type("wait 0.2");
		Assert.Equal(1, Prompts());
		Assert.Equal("MainMenu", Harness.Scene);
		Assert.Equal(0, DXCtrl.haveBuy);
		// The refusal is saved as 0, and timeScale is back to 1 after leaving.
		Assert.Equal(0, PlayerPrefs.GetInt("haveBuy", -1));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact] // no prompt before 300 s; a bought game is not asked, now or at its next start
	public void ABoughtGameIsLeftAlone()
	{
		Harness.Open("MainGame2");
		DXCtrl.haveRunTime = 299.5f;
		Harness.Type("wait 0.3");
		Assert.Equal(0, Prompts());
		// DX("1") marks the game bought and saves it, so after haveBuy is reset to -1 the reload
		// reads 1 back and asks nothing.
		Harness.Get<DXCtrl>("DXCtrl").DX("1");
		Harness.Type("wait 0.5");
		Assert.Equal(0, Prompts());
		DXCtrl.haveBuy = -1;
		Harness.Type("load MainGame2", "", "wait 0.5");
		Assert.Equal(0, Prompts());
		Assert.Equal("MainGame2", Harness.Scene);
		Assert.Equal(1, DXCtrl.haveBuy);
		Assert.Equal(1, PlayerPrefs.GetInt("haveBuy", -1));
	}

	[Fact] // the saved refusal asks again as soon as the game scene starts
	public void ARefusedGameIsAskedAgainAtTheNextStart()
	{
		Harness.Open("MainGame2");
		// At exactly 300, one frame prompts and saves the refusal. The reload reads it and prompts
		// again at once, making two.
		DXCtrl.haveRunTime = 300;
		Harness.Type("");
		DXCtrl.haveBuy = -1;
		DXCtrl.haveRunTime = 0;
		Harness.Type("load MainGame2", "");
		Assert.Equal(2, Prompts());
		Assert.Equal("MainMenu", Harness.Scene);
	}

	// A proxy that records each request line and answers 200 with a short body.
	static async Task Serve(TcpListener listener, ConcurrentQueue<string> lines)
	{
		// Accepts until listener.Stop makes AcceptTcpClientAsync throw, then returns.
		while (true)
		{
			TcpClient c;
			try { c = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(async () =>
			{
				using (c)
				{
					NetworkStream s = c.GetStream();
					StreamReader r = new StreamReader(s);
					// Only the request line is kept, unescaped so percent-encoded query values
					// compare as plain text.
					lines.Enqueue(Uri.UnescapeDataString(await r.ReadLineAsync()));
					// Reads the headers up to the blank line before answering.
					while (await r.ReadLineAsync() is string l && l != "") { }
					// Content-Length 7 matches the seven-byte body "tracked".
					await s.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 7\r\nConnection: close\r\n\r\ntracked"));
				}
			});
		}
	}

	[Fact]
	public void TrackingNamesTheDeviceAndRequestsItsAddresses()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		Task.Run(() => Serve(listener, lines));
		IWebProxy old = HttpClient.DefaultProxy;
		// Port 0 was given a free port, and the proxy points at it. The old proxy is put back in
		// finally.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		try
		{
			// gnam is cleared so the check sees only the value set during this run.
			quaverixsSDK.gnam = null;
			Harness.Open("MainMenu");
			// The wait lets the menu's requests start, then HadProfits is sent to quaverixsSDK.
			Harness.Type("wait 4.1", "quaverixsSDK HadProfits");
			string gnam = quaverixsSDK.gnam;
			// gnam must be the fixed name prefix followed by one of this machine's physical
			// addresses, and not the prefix alone.
			string[] macs = NetworkInterface.GetAllNetworkInterfaces().Select(n => "无人生还" + n.GetPhysicalAddress()).ToArray();
			Assert.Contains(gnam, macs);
			Assert.NotEqual("无人生还", gnam);
			string[] wanted = {
				"GET http://www.salestrack.example/trackSales/Sale?gname=无人生还&uphone=&smkimsi=&uipadrr=",
				"&gtype=0&gplatform=3&gnmacaddr=" + gnam + "&profit=0 HTTP/1.1",
				"GET http://www.salestrack.example/track/Sale/Sale/usetimes.shtml?&gnmacaddr=" + gnam + "&",
				"GET http://www.salestrack.example/track/Sale/Sale/profits.shtml?&gnmacaddr=" + gnam + "&profit=7 HTTP/1.1" };
			Stopwatch sw = Stopwatch.StartNew();
			// Requests finish in the background, so the test polls every 20 ms for up to 5 s until
			// each expected fragment is seen.
			while (sw.Elapsed < TimeSpan.FromSeconds(5) && !wanted.All(w => lines.Any(l => l.Contains(w))))
				Thread.Sleep(20);
			foreach (string w in wanted)
				Assert.Contains(lines, l => l.Contains(w));
		}
		finally
		{
			HttpClient.DefaultProxy = old;
			listener.Stop();
		}
	}
}
