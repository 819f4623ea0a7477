/*
 * Decodes a big-endian binary animation asset into frames, which are lists of packed module ids
 * with x/y offsets, and actions, which are frame sequences with per-step durations and box data.
 * It then plays the asset by placing a pool of child sprite objects under a parent. Init and
 * ChangeAni run Load first, then have the parent's ImageModule load the module file named in the
 * asset, then build the child pool. Each action's playback lives in one short of currentFrames:
 * the low 10 bits hold the step and bits 10-15 hold the remaining ticks. An action starts only
 * after InitAction or InitAllAction, because UpdateAni skips a packed value of 0.
 */
using UnityEngine;
using System;
using System.Text;

/// <summary>
/// animation load.
/// </summary>

public class AnimationLoad : MonoBehaviour
{
		private ImageModule im;
		private short frames, actions;
		private float frameDuration = 0.1f;	//action frame duration
		private short[] modules;			//every frame have how many modules
		/// <summary>
		/// Draw unpacks each entry: bits 13-15 give a transform code and the low 13 bits give the
		/// module index in ImageModule's tables.
		/// </summary>
		private short[][] moduleIds;		//every frame have how many moduleIds
		private short[][] xOffs;		
		private short[][] yOffs;
		private short[] actFrames;			//every actions have how many actFrames
		/// <summary>
		/// actFrameIds[action][step] is the frame shown at that step, and
		/// frmDurations[action][step] is its length in ticks.
		/// </summary>
		private short[][] actFrameIds;
		private byte[][] frmDurations;
		/// <summary>
		/// Each box is stored as two longs. An action whose count byte is 0 keeps a null entry.
		/// </summary>
		private long[][][] attackBoxs;		//every actions have how many attackBox
		private long[][][] collisionBoxs;
		private float stateTime;
		/// <summary>
		/// Packed per-action state, for example 0x0C03 means step 3 with 3 ticks left.
		/// </summary>
		private short[] currentFrames;
		private string moduleFileName;
		private GameObject parent;
		/// <summary>
		/// Child j draws module j of the current frame, so the pool needs at least as many children
		/// as the largest module count of any frame.
		/// </summary>
		private GameObject[] childerActors;
		public GameObject sprite;
		private Vector3 parentScale;
		private int childersNum = 16;
		/// <summary>
		/// When set, the next UpdateAni steps at once instead of waiting for frameDuration.
		/// </summary>
		private bool changeAct;
	
		private Reader reader;

		void Start ()
		{
				// InitActors loads the prefab itself if Init runs before Start.
				LoadSprite ();
		}
		//only set childersNum when module more than 16. default [16]
		public void Init (GameObject parent, TextAsset ta)
		{
				Init (parent, ta, childersNum);
		}

		/// <summary>
		/// Load must come first because GetModuleFileName returns the name it parses, and
		/// InitActors comes last because it needs parent, im and that name.
		/// </summary>
		public void Init (GameObject parent, TextAsset ta, int childersNum)
		{
				Load (ta);
				im = parent.GetComponent<ImageModule> ();
				if (!im) {
						im = parent.AddComponent<ImageModule> ();
				}
				im.Load (GetModuleFileName (), parent);
				this.parent = parent;
				this.childersNum = childersNum;
				InitActors (childersNum);
		}

		public void ChangeAni (GameObject parent, TextAsset ta, int childersNum)
		{
				Load (ta);
				// Unlike Init, no ImageModule is added here, so the parent must already have one.
				im = parent.GetComponent<ImageModule> ();
				this.parent = parent;
				im.Load (GetModuleFileName (), parent);
				this.parent = parent;
				this.childersNum = childersNum;
				//changge ani clear source ani childers
				for (int i=0; i<childerActors.Length; i++) {
						// Destroy only takes effect at the end of the frame, so the old children
						// are detached first to leave the parent's hierarchy at once.
						childerActors [i].transform.parent = null;
						Destroy (childerActors [i]);
				}
				InitActors (childersNum);
				
		}
		
		//load animation file.
		private void Load (TextAsset ta)
		{  				
				LoadData (ta);
				// The first byte of the asset is skipped. Every multi-byte value after it is
				// big-endian and goes through ReadShort or ReadLong.
				reader.ReadByte ();
				int fileNameLength = reader.ReadByte ();
				byte[] fileNameBytes = new byte[fileNameLength];
				reader.Read (fileNameBytes, 0, fileNameLength);
				UTF8Encoding utf8 = new UTF8Encoding ();
				moduleFileName = utf8.GetString (fileNameBytes);
				Debug.Log ("moduleFileName:*****" + moduleFileName);


				frames = ReadShort (reader.ReadBytes (2));	
				modules = new short[frames];
				moduleIds = new short[frames] [];
				xOffs = new short[frames] [];
				yOffs = new short[frames] [];
	
				for (int i = 0; i < frames; i++) {
						modules [i] = ReadShort (reader.ReadBytes (2));
						moduleIds [i] = new short[modules [i]];
						xOffs [i] = new short[modules [i]];
						yOffs [i] = new short[modules [i]];
						for (int j = 0; j < modules[i]; j++) {
								moduleIds [i] [j] = ReadShort (reader.ReadBytes (2));
								xOffs [i] [j] = ReadShort (reader.ReadBytes (2));
								yOffs [i] [j] = ReadShort (reader.ReadBytes (2));
						}
				}
				
				actions = ReadShort (reader.ReadBytes (2));	
				currentFrames = new short[actions];
				actFrames = new short[actions];
				actFrameIds = new short[actions] [];
				frmDurations = new byte[actions] [];
	
				attackBoxs = new long[actions] [][];
				collisionBoxs = new long[actions] [][];
				for (int i = 0; i < actions; i++) {
						// A count byte of 0 leaves attackBoxs[i] null, so readers of the boxes
						// must check for null.
						int ab_num = reader.ReadByte ();
						if (ab_num > 0) {
								attackBoxs [i] = new long[ab_num] [];
								for (int h = 0; h < ab_num; h++) {
										attackBoxs [i] [h] = new long[2];
										attackBoxs [i] [h] [0] = ReadLong (reader.ReadBytes (8));
										attackBoxs [i] [h] [1] = ReadLong (reader.ReadBytes (8));
								}
						}
						
						ab_num = reader.ReadByte ();
						if (ab_num > 0) {
								collisionBoxs [i] = new long[ab_num] [];
								for (int h = 0; h < ab_num; h++) {
										collisionBoxs [i] [h] = new long[2];
										collisionBoxs [i] [h] [0] = ReadLong (reader.ReadBytes (8));
										collisionBoxs [i] [h] [1] = ReadLong (reader.ReadBytes (8));
								}
						}		
		
						actFrames [i] = ReadShort (reader.ReadBytes (2));	
						actFrameIds [i] = new short[actFrames [i]];
						frmDurations [i] = new byte[actFrames [i]];
						for (int j = 0; j < actFrames[i]; j++) {
								actFrameIds [i] [j] = ReadShort (reader.ReadBytes (2));					
								// Only the low 6 bits of this byte are kept when Next loads it.
								frmDurations [i] [j] = reader.ReadByte ();
						}
				}								
			
		}

		public void LoadData (TextAsset ta)
		{
				// A new Reader starts at position 0, so each Load reads its asset from the first
				// byte.
				reader = new Reader ();
				reader.Init (ta.bytes);
				this.reader = reader;
		}

		private void LoadSprite ()
		{
				sprite = Resources.Load ("Prefabs/Sprite/Sprite", typeof(GameObject))as GameObject;
		
		}
		
		/// <summary>
		/// read short from bytes[]
		/// </summary>
		/// <returns>short value</returns>
		/// <param name="bytes">Bytes.</param>
		private short ReadShort (byte[] bytes)
		{
				// Swapping the bytes turns a big-endian pair into the order BitConverter reads on
				// a little-endian machine, for example {0x01,0x02} gives 0x0102 = 258. The input
				// array is altered in place, and that is harmless because ReadBytes returns a
				// fresh array.
				byte temp = bytes [0];
				bytes [0] = bytes [1];
				bytes [1] = temp;
				return BitConverter.ToInt16 (bytes, 0);
		}
		/// <summary>
		/// read long from bytes[]
		/// </summary>
		/// <returns>long value</returns>
		/// <param name="bytes">Bytes.</param>
		private long ReadLong (byte[] bytes)
		{
				
				// Reverses all eight bytes, the same way ReadShort swaps two.
				byte temp = bytes [0];
				bytes [0] = bytes [7];
				bytes [7] = temp;
				temp = bytes [1];
				bytes [1] = bytes [6];
				bytes [6] = temp;
				temp = bytes [2];
				bytes [2] = bytes [5];
				bytes [5] = temp;
				temp = bytes [3];
				bytes [3] = bytes [4];
				bytes [4] = temp;
				return BitConverter.ToInt64 (bytes, 0);
		}
	
		//update animation 
		public void UpdateAni (int action, bool flipX, bool flipY)
		{
				// Every started action advances, not only the drawn one, and the leftover time is
				// dropped when stateTime resets. At 60 fps and 0.1 s, a tick comes about every 6
				// frames.
				stateTime += Time.deltaTime;
				if (stateTime >= frameDuration || changeAct) {
						changeAct = false;
						stateTime = 0;
						for (int i=0; i<currentFrames.Length; i++) {
								if (currentFrames [i] == 0) {
										continue;
								}
								Next (i);
						}
				
						
				}
		
				Draw (action, flipX, flipY);
		}
	
		//move to next frame and check if play end
		private void Next (int action)
		{
				if (action >= actions) {
						return;
				}
				
				// For 0x0C03 the decoded duration is 3 and the frame is 3. After the decrement it
				// is stored back as 0x0803, and only when the duration reaches 0 does the step
				// advance, wrapping to 0 after the last step.
				int frameDuration = (currentFrames [action] >> 10) & 0x3f;
				short frame = (short)(currentFrames [action] & 0x3ff);
				
				frameDuration--;
	
				if (frameDuration <= 0) {
						frame++;														
						if (frame >= actFrames [action]) {
								frame = 0;
						}
						// The new frame starts with its full stored duration, masked to 6 bits. A
						// duration of 0 counts as 1, so that frame 0 never packs to 0, the value of
						// an action never started.
						currentFrames [action] = (short)(frame | (Mathf.Max (frmDurations [action] [frame] & 0x3f, 1) << 10));
				} else {
						currentFrames [action] = (short)(frame | (frameDuration << 10));
				}
		}
		
		//draw actor
		private void Draw (int action, bool flipX, bool flipY)
		{
				// Any exception in the drawing, such as an index beyond the tables or the child
				// pool, is caught here, and the rest of that tick's drawing is dropped without a
				// log.
				try {
						int frameId = actFrameIds [action] [currentFrames [action] & 0x3ff];
						int moduleNums = modules [frameId];
						parentScale = parent.transform.localScale;
						for (int j = 0; j < moduleNums; j++) {
								int tran = (moduleIds [frameId] [j] >> 13) & 7;//transform
								int moduleId = moduleIds [frameId] [j] & 8191;
								float offX = xOffs [frameId] [j];
								float offY = yOffs [frameId] [j];
								
								childerActors [j].active = true;
								// The rotation is reset every tick because ImageModule applies
								// Rotate on top of the current rotation for transform codes 4-7.
								ResetActor (childerActors [j]);
								
								if (flipX) {
										// Mirroring swaps the transform code and negates the x
										// offset.
										tran = FlipX (tran);
										offX = -offX;
								}//end if
			
								im.Draw (childerActors [j], Vector3.one, moduleId, offX, offY, tran);
						}//end for

						// Children past this frame's module count are hidden, so pieces left over
						// from a larger previous frame do not stay on screen.
						for (int j = moduleNums; j < childersNum; j++) {
								if (childerActors [j].active) {
										childerActors [j].active = false;
								}
						}
						if (moduleNums <= 0) {
								ChangeAllChildersActive (false);
						}
				} catch (Exception) {

				}
		}

		private void SetIm (ImageModule im)
		{
				this.im = im;
		}
	
		private int GetChildersNum ()
		{
				return childersNum;
		}

		private void SetChilderNum (int childersNum)
		{
				this.childersNum = childersNum;
		}

		private string GetModuleFileName ()
		{
				return moduleFileName;
		}

		private void InitActors (int num)
		{
				childerActors = new GameObject[num];
				// For a module file name a.b the material is Material/a. It is shared by all
				// children, so its texture is built once, from the PNG bytes ImageModule kept, and
				// only if the material has none.
				Material mat = Resources.Load ("Material/" + moduleFileName.Substring (0, moduleFileName.IndexOf (".")))as Material;
				if (!mat.mainTexture) {
						Texture2D texture = new Texture2D (4, 4);
						texture.LoadImage (im.GetTa ().bytes);
						texture.Compress (true);
						mat.mainTexture = texture;
				}
				if (!sprite) {
						LoadSprite ();
				}
				for (int i = 0; i < num ; i++) {
						childerActors [i] = Instantiate (sprite, sprite.transform.position, Quaternion.identity)as GameObject;
						childerActors [i].transform.parent = parent.transform;
						// Children are spaced in depth: with num 16, child 0 sits at z 0.15 and
						// child 15 at z 0.
						childerActors [i].transform.localPosition = new Vector3 (0, 0, 0.01f * (num - i - 1));
						childerActors [i].active = false;
						childerActors [i].renderer.sharedMaterial = mat;

				}
				parentScale = parent.transform.localScale;
		}

		private void ResetActor (GameObject actor)
		{
				actor.transform.rotation = parent.transform.rotation;

		}

		private void ChangeAllChildersActive (bool flag)
		{
				for (int i=0; i<childersNum; i++) {
						childerActors [i].active = flag;
				}
		}

		public void InitAction (int action, int frame)
		{
				if (action >= actions) {
						return;
				}
				
				if (frame >= actFrames [action]) {
						// A frame index past the action's length restarts at step 0. The stored
						// duration is one more than the file value because SetChangeAct makes the
						// next UpdateAni call Next at once, which uses up one tick. A file
						// duration of 3 then still shows 3 ticks after that first step.
						currentFrames [action] = (short)(0 | ((frmDurations [action] [0] + 1) << 10));
				} else {
						currentFrames [action] = (short)(frame | ((frmDurations [action] [frame] + 1) << 10));
				}
				SetChangeAct (true);
				// All children are hidden until Draw re-enables the ones the new frame uses.
				ChangeAllChildersActive (false);
		}

		public void InitAllAction ()
		{
				for (int i = 0; i < currentFrames.Length; i++) {
						// Actions with no frames are left at 0, so they are never stepped.
						if ((frmDurations [i] == null) || (frmDurations [i].Length == 0)) {
								continue;
						}
						currentFrames [i] = (short)(0 | ((frmDurations [i] [0] + 1) << 10));
				}
				SetChangeAct (true);
				ChangeAllChildersActive (false);
		}

		public void SetChangeAct (bool changeAct)
		{
				this.changeAct = changeAct;
		}
		
		//flip a array enum.
		private int FlipX (int trans)
		{
				// The codes pair up as 0↔2, 1↔3, 4↔5 and 6↔7, and any other value maps to 0.
				switch (trans) {
						case 0:
								return 2;
			
						case 1:
								return 3;
			
						case 2:

								return 0;
			
						case 3:
								return 1;
			
						case 4:
								return 5;
			
						case 5:
								return 4;
			
						case 6:
								return 7;
			
						case 7:
								return 6;
								default:
								return 0;
				}
		}

		public void Dispose ()
		{
				if (actFrameIds != null) {
						for (int i = 0; i < actFrameIds.Length ; i++) {
								actFrameIds [i] = null;
								frmDurations [i] = null;
						}
						actFrameIds = null;
				}
				if (moduleIds != null) {
						for (int i = 0; i < moduleIds.Length ; i++) {
								moduleIds [i] = null;
								xOffs [i] = null;
								yOffs [i] = null;
						}
						moduleIds = null;
				}
				
				currentFrames = null;
				if (attackBoxs != null) {
						for (int i=0; i<attackBoxs.Length; i++) {
								attackBoxs [i] = null;
						}
						attackBoxs = null;
				}
				if (collisionBoxs != null) {
						for (int i=0; i<collisionBoxs.Length; i++) {
								collisionBoxs [i] = null;
						}
						collisionBoxs = null;
				}
				// childerActors must hold at least childersNum objects at this point. Init
				// reallocates everything before the object is used again.
				for (int i=0; i<childersNum; i++) {
						Destroy (childerActors [i]);
				}
				childerActors = null;
				im.Dispose ();
				GC.Collect ();
		}

		public bool IsEnd (int action)
		{
				// With 3 steps this returns true from step 2 on. An action with no steps always
				// returns true, since 0 >= -1.
				if ((currentFrames [action] & 0x3ff) >= actFrames [action] - 1) {
						return true;
				}
				return false;
		}

		public short[] GetCurrentFrames ()
		{
				// Callers get the same array the player keeps updating, and they decode the step
				// with & 0x3ff.
				return currentFrames;
		}

		public short GetActions ()
		{
				return actions;
		}
}
