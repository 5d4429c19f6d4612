// Stand-in for the game's multiplayer network: this side hosts, one peer joins a moment later and answers each move with the same move after a short latency.
using System.Collections.Generic;
using UnityEngine;

public static class LoopbackNetwork
{
	public static float joinDelay = 0.5f;
	public static float latency = 1f;
	public static bool isServer;

	static float joinTime;
	static Queue<KeyValuePair<float, int>> incoming = new Queue<KeyValuePair<float, int>>();

	public static void Host()
	{
		isServer = true;
		joinTime = Time.unscaledTime + joinDelay;
		incoming.Clear();
	}

	public static bool PeerJoined()
	{
		return isServer && Time.unscaledTime >= joinTime;
	}

	public static void Send(int move)
	{
		incoming.Enqueue(new KeyValuePair<float, int>(Time.unscaledTime + latency, move));
	}

	public static bool TryReceive(out int move)
	{
		move = 0;
		if (incoming.Count == 0 || incoming.Peek().Key > Time.unscaledTime)
			return false;
		move = incoming.Dequeue().Value;
		return true;
	}
}
