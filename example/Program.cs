/*
 * Runs the game scene as a console program. A background thread puts each typed line into a queue.
 * Every 20 ms the main loop advances Player by the real elapsed time and reprints the scene
 * summary when it changes. It then runs at most one queued command per pass. End of input queues
 * "quit", which ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

var scene = new Scene ();
var input = new BlockingCollection<string> ();
new Thread (() => {
	string line;
	while ((line = Console.ReadLine ()) != null)
		input.Add (line);
	input.Add ("quit");
}) { IsBackground = true }.Start ();

var clock = System.Diagnostics.Stopwatch.StartNew ();
double last = 0, waitUntil = 0;
string shown = null;
while (true) {
	Thread.Sleep (20);
	var now = clock.Elapsed.TotalSeconds;
	Player.Frame ((float)(now - last));
	last = now;
	var screen = scene.ToString ();
	if (screen != shown)
		Console.WriteLine (shown = screen);
	// While a "wait N" deadline is pending, commands stay queued but frames keep running, so
	// timers and coroutines still advance.
	if (now < waitUntil || !input.TryTake (out var command))
		continue;
	var words = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	switch (words.Length > 0 ? words [0] : "") {
	case "play": GameManager.Instance.GoInGame (); break;
	case "back": GameManager.Instance.GoWelcome (); break;
	case "claim": GameManager.Instance.TicketClaim (); break;
	case "spin": GameManager.Instance.Spin (); break;
	case "video": AdsManager.Instance.PlayVideoOffer (); break;
	case "ok": scene.noSpinsMenu.SetActive (false); break;
	case "pause": Player.Pause (true); break;
	case "resume": Player.Pause (false); break;
	// A missing or unparseable number falls through to the usage message.
	case "wait" when words.Length > 1 && double.TryParse (words [1], out var seconds): waitUntil = now + seconds; break;
	case "quit": return;
	// continue skips the reprint below, since an unknown command changes nothing.
	default: Console.WriteLine ("commands: play, back, claim, spin, video, ok, pause, resume, wait N, quit"); continue;
	}
	Console.WriteLine (shown = scene.ToString ());
}
