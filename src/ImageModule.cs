using UnityEngine;
using System;
using System.Text;

//For action decode.
public class ImageModule : MonoBehaviour
{
		private short moduleNums;
		private short[] x, y, w, h;
		private int textureWidth, textureHeight;
		private TextAsset ta;
		private string imgFileName;
		private Vector2 textureOffset;
		private Vector2 textureScale;
		private Vector3 localPosition;
		private Vector3 localScale;
	

		private Reader reader;

		void Start ()
		{			
				textureOffset = new Vector2 ();
				textureScale = new Vector2 ();
				localPosition = new Vector3 ();
				localScale = new Vector3 ();
		}
		//load a module file and png file
		public void InitImageModule (string fileName, GameObject parent)
		{				
				Load (fileName, parent);				
		}

		public void Load (string fileName, GameObject parent)
		{
				// The module file is read from the Resources "Module" folder. The atlas PNG is
				// read from "Texture".
				LoadData (reader, fileName, "Module");
				
				//skip frameNum formatNum
				reader.ReadByte ();
				reader.ReadByte ();
				
				//read imgFileName
				int fileNameLength = reader.ReadByte ();
				byte[] fileNameBytes = new byte[fileNameLength];
				reader.Read (fileNameBytes, 0, fileNameLength);
				UTF8Encoding utf8 = new UTF8Encoding ();
				imgFileName = utf8.GetString (fileNameBytes);
				Debug.Log ("imgFileName:*****" + imgFileName);

				
				//read modules and init 
				moduleNums = ReadShort (reader.ReadBytes (2));
				x = new short[moduleNums];
				y = new short[moduleNums];
				w = new short[moduleNums];
				h = new short[moduleNums];
				// Each atlas region is four big-endian shorts: x, y, width and height, in pixels
				// from the top-left.
				for (int i = 0; i < moduleNums; i++) {
						x [i] = ReadShort (reader.ReadBytes (2));			
						y [i] = ReadShort (reader.ReadBytes (2));			
						w [i] = ReadShort (reader.ReadBytes (2));			
						h [i] = ReadShort (reader.ReadBytes (2));			
			
				}				

				// Audio event data is read only to advance past it. ReadInt32 uses host byte
				// order, unlike ReadShort.
				reader.ReadByte ();//audioNumEvents
				reader.ReadInt32 ();//bytesIntAudioDefine

				//read png and init 
				ReadPNGInfo (imgFileName);
		}

		public void LoadData (Reader reader, string fileName, string directory)
		{
				reader = new Reader ();
				TextAsset ta = Resources.Load (directory + "/" + fileName, typeof(TextAsset))as TextAsset;
				// Only the PNG asset is kept. AnimationLoad decodes it into the material texture
				// when the material has none.
				if (fileName.EndsWith (".png")) {
						this.ta = ta;
				}
				
				reader.Init (ta.bytes);
				this.reader = reader;
		}
	
		//read png information and init png remp anchor
		public void ReadPNGInfo (string fileName)
		{

				LoadData (reader, fileName, "Texture");
			
				//search PointDimensions
				reader.ReadBytes (8);//png end postion
				reader.ReadBytes (4);//search PointDimensions length
				reader.ReadBytes (4);//read search PointDimensions
			
				//read anchor ,Convert the anchor point
				textureWidth = ReadInt (reader.ReadBytes (4));
				textureHeight = ReadInt (reader.ReadBytes (4));
				
				
		}
		/// <summary>
		/// read short from bytes[]
		/// </summary>
		/// <returns>short value</returns>
		/// <param name="bytes">Bytes.</param>
		private short ReadShort (byte[] bytes)
		{
				byte temp = bytes [0];
				bytes [0] = bytes [1];
				bytes [1] = temp;
				return BitConverter.ToInt16 (bytes, 0);
		}
		/// <summary>
		/// read int from bytes[]
		/// </summary>
		/// <returns>Itn32 value</returns>
		private int ReadInt (byte[] bytes)
		{
				// This reverses 4 bytes to read a big-endian int.
				byte temp = bytes [0];
				bytes [0] = bytes [3];
				bytes [3] = temp;
				temp = bytes [1];
				bytes [1] = bytes [2];
				bytes [2] = temp;
				return BitConverter.ToInt32 (bytes, 0);
		}

		public TextAsset GetTa ()
		{
				return this.ta;
		}

		public int GetTextureWidth ()
		{
				return textureWidth;
		}

		public int GetTextureHeight ()
		{
				return textureHeight;
		}

		public Vector3 GetModuleScale (int module)
		{
				// 0.2f * 5 cancels to 1, so the scale equals the region size in pixels.
				return new Vector3 (w [module] * 0.2f * 5, h [module] * 0.2f * 5, 1);
		}
		/// <summary>
		/// draw actor
		/// </summary>
		/// <param name="actor">Actor.</param> which actor would be drawed
		/// <param name="scale">Scale.</param> actor's scale
		/// <param name="moduleId">Module identifier.</param> this moduleId's png
		public void DrawModule (GameObject actor, Vector2 scale, int moduleId)
		{
				DrawModule (actor, scale, (float)x [moduleId], (float)y [moduleId], (float)w [moduleId], (float)h [moduleId]);
		}
		/// <summary>
		/// Draws the module.
		/// </summary>
		/// <param name="actor">Actor.</param>
		/// <param name="scale">Scale.</param>
		/// <param name="x">module position x.</param>
		/// <param name="y">module position y.</param>
		/// <param name="w">module width.</param>
		/// <param name="h">module height.</param>
		public void DrawModule (GameObject actor, Vector2 scale, float x, float y, float w, float h)
		{
				// Texture v runs bottom-up while atlas y runs top-down, hence 1 - (y + h) /
				// height. For example, y 0, h 64 on a 256 texture gives offset 0.75.
				textureOffset.Set (x / textureWidth, 1 - (y + h) / textureHeight);

				textureScale.Set (w * scale.x / textureWidth, h * scale.y / textureHeight);

				actor.renderer.material.mainTextureOffset = textureOffset;
				actor.renderer.material.mainTextureScale = textureScale;
				localScale.Set (w * 0.2f * 5 * scale.x, h * 0.2f * 5 * scale.y, 1);
				actor.transform.localScale = localScale;
				
		}
		/// <summary>
		/// Draw the specified actor, scale, moduleId, offX, offY and tran.
		/// </summary>
		/// <param name="actor">Actor.</param> which actor need draw
		/// <param name="scale">Scale.</param> the animaion scale
		/// <param name="moduleId">Module identifier.</param> the action module id
		/// <param name="offX">Off x.</param> offset x  the parent actor
		/// <param name="offY">Off y.</param> offset y the parent actor
		/// <param name="tran">Tran.</param> action's transform
		public void Draw (GameObject actor, Vector3 scale, int moduleId, float offX, float offY, int tran)
		{
				DrawActor (actor, scale, offX, offY, x [moduleId], y [moduleId], w [moduleId], h [moduleId], tran); 
		}

		private void DrawActor (GameObject actor, Vector3 scale, float offX, float offY, float x, float y, float w, float h, int tran)
		{
				//if the png's module transform is not normal       
				switch (tran) {
						case 0:
								textureOffset.Set (x / textureWidth, 1 - (y + h) / textureHeight);
								textureScale.Set (w / textureWidth, h / textureHeight);
								// Offsets mark the region's top-left corner in a y-down space.
								// Adding half the size and negating y centres the quad in Unity's
								// y-up space.
								localPosition.Set ((offX + w / 2 )* scale.x, (-offY - h / 2 )* scale.y, actor.transform.localPosition.z);
								break;
				
						case 1:
								textureOffset.Set (x / textureWidth, (1 - y / textureHeight));
								textureScale.Set (w / textureWidth, (-h / textureHeight));
								localPosition.Set ((offX + w / 2 )* scale.x, -(offY - h / 2 )* scale.y, actor.transform.localPosition.z);
								break;

						case 2:
								textureOffset.Set ((x + w) / textureWidth, 1 - (y + h) / textureHeight);
								textureScale.Set (-w / textureWidth, h / textureHeight);
								localPosition.Set ((offX - w / 2 )* scale.x, (-offY - h / 2 )* scale.y, actor.transform.localPosition.z);
								break;
				
						case 3:
								textureOffset.Set ((x + w) / textureWidth, (1 - y / textureHeight));
								textureScale.Set (-w / textureWidth, (-h / textureHeight));
								localPosition.Set ((offX - w / 2 )* scale.x, -(offY - h / 2 )* scale.y, actor.transform.localPosition.z);
								break;

						case 4:
								textureOffset.Set ((x + w) / textureWidth, 1 - (y + h) / textureHeight);
								textureScale.Set (-w / textureWidth, h / textureHeight);
								localPosition.Set ((offX + h / 2 )* scale.x, (-offY - w / 2 )* scale.y, actor.transform.localPosition.z);
								actor.transform.Rotate (0, 0, 90);
								break;

						case 5:
								textureOffset.Set (x / textureWidth, 1 - (y + h) / textureHeight);
								textureScale.Set (w / textureWidth, h / textureHeight);
								localPosition.Set ((offX - h / 2 )* scale.x, (-offY - w / 2 )* scale.y, actor.transform.localPosition.z);
								actor.transform.Rotate (0, 0, 270);
								break;

						case 6:
								textureOffset.Set ((x + w) / textureWidth, (1 - y / textureHeight));
								textureScale.Set (-w / textureWidth, (-h / textureHeight));
								localPosition.Set ((offX + w / 2 )* scale.x, -(offY - h / 2 )* scale.y, actor.transform.localPosition.z);
								actor.transform.Rotate (0, 0, 270);
								break;

						case 7:
								textureOffset.Set (x / textureWidth, (1 - y / textureHeight));
								textureScale.Set (w / textureWidth, (-h / textureHeight));
								localPosition.Set ((offX - h / 2 )* scale.x, -(offY - w / 2 )* scale.y, actor.transform.localPosition.z);
								actor.transform.Rotate (0, 0, 90);
								break;
				
				}//end switch
				//especial situation	
				actor.renderer.material.mainTextureOffset = textureOffset;
				actor.renderer.material.mainTextureScale = textureScale;
				actor.transform.localPosition = localPosition;
				// The quad is scaled to the unrotated region size. Modes that rotate rely on the
				// rotation to turn it.
				localScale.Set (w* 0.2f * 5, h* 0.2f * 5, 1);
				actor.transform.localScale = localScale;


		}

		public void Dispose ()
		{
				for (int i=0; i<moduleNums; i++) {
						w = null;
						h = null;
						x = null;
						y = null;
				}
		}
}
