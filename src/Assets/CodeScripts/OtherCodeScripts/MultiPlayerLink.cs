/*
 * Start hosts a loopback link. Each Update first waits for a peer, then marks the game multiplayer
 * and settles once whether this character is local. A character that isn't local takes every
 * received swipe, mirrored, into CharacterControl.
 */
using UnityEngine;

public class MultiPlayerLink : MonoBehaviour {

	bool connected;
	bool mine;

	void Start ()
	{
		LoopbackNetwork.Host ();
	}

	void Update ()
	{
		if (!connected) {
			if (!LoopbackNetwork.PeerJoined ())
				return;
			connected = true;
			StaticVariables.multiPlayerGame = true;
			UIManagerMultiPlayer._instance.itisServer = LoopbackNetwork.isServer;
			// The server drives the object whose name contains "Player", and the client drives the
			// other.
			mine = LoopbackNetwork.isServer == name.Contains ("Player");
			if (mine)
				SendMessage ("SetControlValue", true);
		}

		int move;
		while (!mine && LoopbackNetwork.TryReceive (out move)) {
			GetComponent<CharacterControl> ().TakeInputSwipe (Mirror ((swipes)move));
		}
	}

	void SendSwipeDetail (swipes swipe)
	{
		LoopbackNetwork.Send ((int)swipe);
	}

	swipes Mirror (swipes swipe)
	{
		switch (swipe) {
		case swipes.left:
			return swipes.right;
		case swipes.right:
			return swipes.left;
		case swipes.tapLeft:
			return swipes.tapRight;
		case swipes.tapRight:
			return swipes.tapLeft;
		}
		return swipe;
	}
}
