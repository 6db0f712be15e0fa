// Stand-in for the nend ad SDK's banner: no ad is fetched or shown; a click from the host raises AdClicked.
using System;
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public event EventHandler AdClicked;

		// ホストからのクリック
		public void Click()
		{
			if (AdClicked != null) AdClicked(this, EventArgs.Empty);
		}
	}
}
