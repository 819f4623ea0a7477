using UnityEngine;

[RequireComponent(typeof(AnimationLoad))]
public class PlayAnimation : MonoBehaviour
{
		
		public int act,childCount;
		public TextAsset aniFileName;//animation file name 
		private AnimationLoad ani;
		private bool flag;	
		private bool flipX, flipY;
		
		void Start ()
		{
				
				// Only non-negative actions start playing on Start. Otherwise ChangeAct
				// initialises lazily on the first change.
				if (act >= 0 && ani == null) {
						ani = gameObject.GetComponent<AnimationLoad> ();//init
						// The child slot count is at least 1. Frames with more modules than slots
						// fail inside Draw and are cut short.
						ani.Init (gameObject, aniFileName, childCount>0?childCount:1);
						// Without InitAction the chosen action's packed frame stays 0, and
						// UpdateAni never advances it.
						ani.InitAction (act, 0);//init first acting
						
						
				}
		}
		
		void Update ()
		{			
				if (ani != null) {		
						ani.UpdateAni (act, flipX, flipY);
				}					
				
		}
		//change action
		public void ChangeAct (int act)
		{
				// Requesting the current action again does nothing, so its playback is not
				// restarted.
				if (this.act != act) {
						if (ani == null) {
								ani = gameObject.GetComponent<AnimationLoad> ();//init
								ani.Init (gameObject, aniFileName, childCount>0?childCount:1);
						}
						this.act = act;	
						ani.InitAction (act, 0);
						
						
				}
		}
		
		public void ChangeAction(int act)
		{
			ChangeAct(act);
		}
	
		//get current action
		public int GetAct ()
		{
				return this.act;
		}
		/// <summary>
		/// Sets the name of the ani file.
		/// </summary>
		public void SetAniFileName (string name)
		{
				this.aniFileName = Resources.Load ("Animation/" + name, typeof(TextAsset))as TextAsset;
		}
	
		public void InitAniFileName (TextAsset aniFile)
		{
				this.aniFileName = aniFile;
		}
		/// <summary>
		/// Gets the name of the ani file.
		/// </summary>
		/// <returns>The ani file name.</returns>
		public TextAsset GetAniFileName ()
		{
				return this.aniFileName;
		}
		/// <summary>
		/// Changes the ani.
		/// </summary>
		/// <param name="act">Action to play after the change.</param>
		public void ChangeAni (int act)
		{
				// The action is set before reloading, so the new file's action with this index
				// plays from frame 0.
				this.act = act;
				ani = gameObject.GetComponent<AnimationLoad> ();
				//init
				ani.ChangeAni (gameObject, aniFileName, childCount>0?childCount:1);
				ani.InitAction (act, 0);//init first acting
				
				
		}
	
		public bool FlipX {
				get {
						return this.flipX;
				}
				set {
						this.flipX = value;
				}
		}
	
		public bool FlipY {
				get {
						return this.flipY;
				}
				set {
						this.flipY = value;
				}
		}
	
		void OnDestroy ()
		{
				if (ani != null) {				
						ani.Dispose ();
				}
		}
	
		public bool IsEnd (int action)
		{
				return ani.IsEnd (action);
		}
	
		public void ResetAction (int act)
		{
				ani.InitAction (act, 0);
		}

		public int GetAni (int action)
		{

				short[] currentFrames = ani.GetCurrentFrames ();
				// The mask strips the duration bits and leaves just the frame index.
				return currentFrames [action] & 0x3ff;
		}

		public int GetActs ()
		{
				return ani.GetActions ();
		}
	
}
