// Stand-in for Unity's UI package (UnityEngine.UI): images and texts hold their values; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : Component
	{
		public float fillAmount = 1;

		/// <summary>The alpha of the last CrossFadeAlpha, which the fade reaches.</summary>
		public float alpha { get; private set; } = 1;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
	}

	public class Text : Component
	{
		public string text;
	}
}
