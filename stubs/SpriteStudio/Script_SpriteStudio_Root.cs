// Stand-in for SpriteStudio's animation root: the characters' animations are missing, so a play of the blank
// animation runs no time. An endless play (loops 0) goes on until the next play; a counted play is over by the
// next frame. It keeps the name of the model it was made from, so a host can say which character is shown.
using UnityEngine;

public class Script_SpriteStudio_Root : MonoBehaviour
{
	public enum PlayStyle { NO_CHANGE }

	public string model;
	bool endless;
	int playFrame = -1;

	void Awake()
	{
		if (model == null) model = name;
	}

	public bool StatusIsPlaying
	{
		get { return playFrame >= 0 && (endless || playFrame == Engine.frameCount); }
	}

	public bool AnimationPlay(int no, int timesPlay, int frameInitial, float rateTime, PlayStyle kindStylePlay, string labelStart, int frameOffsetStart, string labelEnd, int frameOffsetEnd)
	{
		endless = timesPlay == 0;
		playFrame = Engine.frameCount;
		return true;
	}
}
