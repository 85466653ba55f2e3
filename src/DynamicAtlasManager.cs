using System.IO;
using System.Collections.Generic;

using UnityEngine;

using LORROTEC;

public class DynamicAtlasManager : CSuperstarGameManager 
{
	public List<CCustmizeObject> m_listofCurrentSelectedImages;
	public string m_TargetPath = string.Empty;
	public UIAtlas m_TestAtlas;
	public Material m_TestAtlasMaterial;
	public List<GameObject> m_StoreAtlases;
	public List<UIAtlas> m_StoreUIAtlases;
	private static int width = 512;
	private static int height = 512;
		
	public void StartCreation(CCustmizeObject.EStoreObjectType a_Type)
	{                
		CStoreManager sManager = CGameManager.GetInstance<CStoreManager>();
		
		// Get all the Customized Textures
		sManager.m_Store.CheckForDisplayTexture(a_Type,ref m_listofCurrentSelectedImages);
		
		// Parse the List
		List<ImageName> Ast = new List<ImageName>();
		foreach (CCustmizeObject obj in m_listofCurrentSelectedImages)
		{
			if(obj != null)
			{
				if(obj.m_DisplayTexture != null)
				{
					// These statics are overwritten on every texture, so they end up holding the
					// last preview's size, which Write logs.
					width = obj.m_DisplayTexture.width;
					height = obj.m_DisplayTexture.height;
					Ast.Add(new ImageName(obj,obj.m_DisplayTexture, obj.m_DisplayTexture.name));
				}
				else
				{
					CLog.Add("Image is null");	
				}
			}
			else
			{
				CLog.Add("Obect is null");	
			}
		}
				
		List<AtlasedTexture> Assets = new List<AtlasedTexture>();
		
		System.Collections.ArrayList URLs = new System.Collections.ArrayList();

		foreach (ImageName i in Ast) 
		{
			// Check if not already in list
			bool bFounded = false;

			foreach (AtlasedTexture a in Assets) 
			{
				// Names are compared against the object's m_strName but the texture name is what
				// gets added, so this check only skips an image when the two names match.
				if (a.m_object.m_strName.Equals(i.name))
				{
					bFounded = true;
					break;
				}
			}
			
			if (!bFounded)
			{
				// Each atlas is sized exactly to its one image, so Insert fills the root node
				// whole and the sprite frame covers the full texture.
				AtlasedTexture asset = new AtlasedTexture(i.m_object, i.image.width, i.image.height);
				asset.AddImage(i.image, i.name);
				URLs.Add(i.name);
				Assets.Add(asset);
			}
		}
		
        // Clear EXISTING Atlasses
		if (m_StoreAtlases != null)
		{
			// Existing atlas objects are destroyed before new ones are built, so items still
			// pointing at old atlases through m_Atlas lose them until they are reassigned below.
			if(m_StoreUIAtlases != null)
			{
				m_StoreUIAtlases.Clear();
			}
			
			foreach(GameObject ob in m_StoreAtlases)
			{
				UIAtlas oldAtlas = (ob != null) ? ob.GetComponent<UIAtlas>() : null;
				if(oldAtlas != null && oldAtlas.spriteMaterial != null)
				{
					Material oldMat = oldAtlas.spriteMaterial;
					if(oldMat.mainTexture != null)
					{
						DestroyImmediate(oldMat.mainTexture);
					}
					DestroyImmediate(oldMat);
				}
				DestroyImmediate(ob);
			}
			
			m_StoreAtlases.Clear();
		}
		
		GameObject go = null;
		
		m_StoreAtlases = new List<GameObject>();
		m_StoreUIAtlases = new List<UIAtlas>();
		
		foreach (AtlasedTexture tex in Assets) 
		{
			
			// tex is dereferenced before its own null test is reached, so that last test never
			// changes the result.
			if(tex.m_object != null && tex.GetImage() != null && tex != null)
			{
				// m_TestAtlas acts as a template: each atlas is a clone parented under this
				// manager so they can be destroyed together on the next run.
				go = (GameObject)Instantiate(m_TestAtlas.gameObject);
				
				go.transform.parent = transform;
			
				// Assigning a NEW material everytime
				Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));

				mat.mainTexture = tex.GetImage();
				mat.mainTexture.wrapMode = TextureWrapMode.Clamp;
				
				// Assign the new atlas and change its material
				UIAtlas at = go.GetComponent<UIAtlas>();
				
				if(at != null)
				{
					at.spriteMaterial = mat;	
					
					string header = tex.GetTextureData();
				
					// The sprite JSON must match the texture set on the material just above, since
					// the frames refer to pixel positions in that image.
					JsonParserUtility.LoadSpriteData(at,header);
					m_StoreAtlases.Add(go);
					
					if(tex.m_object != null)
					{
						tex.m_object.m_Atlas = at;
					}
					m_StoreUIAtlases.Add(at);
				}
				
				// Cleanup
				go = null;
			}
		}
		
		
		CStoreManager sManager2 = CGameManager.GetInstance<CStoreManager>();
		
		// The store is told the icons are ready even when some items were skipped or no atlas was
		// made.
		sManager2.IconAtlasCreatedSuccesfully(a_Type);
	}
	 	
	class ImageName
	{
		public CCustmizeObject m_object;
		public Texture2D image;
		public string name;

		public ImageName(Texture2D image, string name) 
		{
			this.image = image;
			this.name = name;
		}
		
		public ImageName(CCustmizeObject a_object, Texture2D image, string name) 
		{
			this.m_object = a_object;
			this.image = image;
			this.name = name;
		}
    }	
	
	/// <summary>
	/// Packs textures into one image with a binary split tree and records each sprite's rectangle
	/// by name.
	/// </summary>
	public class AtlasedTexture 
	{
		
		public CCustmizeObject m_object;
		
		private Texture2D image;
		private Node root;
		private Dictionary<string, Rect> rectangleMap;

		class Node 
		{
			public Rect rect;
			public Node[] child;
			public Texture2D image;

			public Node(int x, int y, int width, int height) 
			{
				rect = new Rect(x, y, width, height);
				child = new Node[2];
				child[0] = null;
				child[1] = null;
				image = null;
			}
			
			public bool IsLeaf() 
			{
				return child[0] == null && child[1] == null;
			}
			
			/// <summary>
			/// Returns the node that received the image, or null when no free leaf is large enough.
			/// A leaf is split along the side with more spare room; the first child is exactly as
			/// wide or tall as the image, so the recursive insert eventually finds an exact fit.
			/// Example: a 512x512 leaf and a 100x50 image split vertically into 512x50 and 512x462.
			/// </summary>
			public Node Insert(Texture2D image) 
			{
				if (!IsLeaf()) 
				{
					Node newNode = child[0].Insert(image);
					if (newNode != null)
						return newNode;
					return child[1].Insert(image);
				}
				
				if (this.image != null)
					return null;
				if (image.width > rect.width || image.height > rect.height)
					return null;
				if (image.width == rect.width && image.height == rect.height) 
				{
					this.image = image;
					return this;
				}

				int dw = (int)rect.width - image.width;
				int dh = (int)rect.height - image.height;
				if (dw > dh) 
				{
					child[0] = new Node((int)rect.x, (int)rect.y, image.width, (int)rect.height);
					child[1] = new Node((int)rect.x + image.width, (int)rect.y, ((int)rect.width) - image.width, (int)rect.height);
				} 
				else 
				{
					child[0] = new Node((int)rect.x, (int)rect.y, (int)rect.width, image.height);
					child[1] = new Node((int)rect.x, (int)rect.y + image.height, (int)rect.width, ((int)rect.height) - image.height);
				}
				return child[0].Insert(image);
			}
		}
		
		public AtlasedTexture(int width, int height) 
		{
			image = new Texture2D(width, height);
			root = new Node(0, 0, width, height);
			rectangleMap = new Dictionary<string, Rect>();
		}
		
		public AtlasedTexture(CCustmizeObject a_object, int width, int height) 
		{
			m_object = a_object;
			
			image = new Texture2D(width, height);
			root = new Node(0, 0, width, height);
			rectangleMap = new Dictionary<string, Rect>();
		}

		public Texture2D GetImage() 
		{
			return image;
		}
	
		public bool AddImage(Texture2D img, string name) 
		{
			// A failed insert returns false without touching the map or pixels; callers in this
			// file ignore the result.
			Node newNode = root.Insert(img);
			if (newNode == null) 
			{
				return false;
			}
			
			// Dictionary.Add throws on a repeated name, so each name may be added only once per
			// atlas.
			rectangleMap.Add(name, newNode.rect);
			
			image.SetPixels((int)newNode.rect.x, (int)newNode.rect.y, (int)newNode.rect.width, (int)newNode.rect.height, img.GetPixels());
			// Apply uploads the new pixels to the GPU; without it the material would show the old
			// contents.
			image.Apply();
			return true;
		}
	
		// Writes the result to file.
		public void Write(string name) 
		{
			TextWriter tw = new StreamWriter(Path.ChangeExtension(name, ".txt"));
			tw.WriteLine("{\"frames\": {");
			tw.WriteLine();
			int count = 0;
			
			foreach (KeyValuePair<string, Rect> pair in rectangleMap) 
			{
				++count;
				Rect r = pair.Value;
				string rot = "false";
				string trim = "false";
				
				Debug.Log("width : " + width + " height : " + height);
				tw.WriteLine("\"" + pair.Key + "\":");
				tw.WriteLine("{");
				// The y value is flipped because Unity textures start at the bottom-left while
				// this frame format counts from the top, by this atlas's own height. Example: height
				// 512, rect y 0, h 128 gives y 384.
				tw.WriteLine("\"frame\":{\"x\":"+r.x+"," + "\"y\":"+(image.height-(r.y+r.height))+ "," +"\"w\":"+r.width+ "," + "\"h\":"+r.height + "},");
				
				// Correlates to whether or not the sprite is rotated as part of atlas optimization
				tw.WriteLine("\"rotated\":" + rot + ",");

				// Correlates to whether or not the sprite was trimmed as part of atlas optimization
				// Not needed with current auto atlas design.
				tw.WriteLine("\"trimmed\":" + trim + ",");

				// offsets for trimming. Don't need for current atlas
				tw.WriteLine("\"spriteSourceSize\":{\"x\":" + 0 + "," + "\"y\":"+0+ "," +"\"w\":"+r.width+ "," + "\"h\":"+r.height + "},");

				// Sprite's full size.
				tw.WriteLine("\"sourceSize\":{\"w\":"+r.width+ "," + "\"h\":"+r.height + "}");
				// The last entry closes the frame object, the frames map and the root object
				// together; the others end with a comma.
				if (count == rectangleMap.Count)
					tw.WriteLine("}}}");
				else
					tw.WriteLine("},");
			}
			tw.Close();
			
			byte[] png = image.EncodeToPNG();
			
			FileStream f = new FileStream(name, FileMode.Create, FileAccess.Write);
			BinaryWriter w = new BinaryWriter(f);
			// Writes the PNG bytes one at a time to the file named by name, beside the .txt
			// description.
			for (int i = 0; i < png.Length; ++i) 
			{
				w.Write(png[i]);
			}
			w.Close();
		}

		// Outputs the texture data for saving purposes.
		public string GetTextureData()
		{
			string str = string.Empty;
			
			str += "{\"frames\": {";
			int count = 0;
			
			foreach (KeyValuePair<string, Rect> pair in rectangleMap) 
			{
				++count;
				Rect r = pair.Value;
				string rot = "false";
				string trim = "false";
				
				str += "\"" + pair.Key + "\":";
				str += "{";
				str += "\"frame\":{\"x\":"+r.x+"," + "\"y\":"+(image.height-(r.y+r.height))+ "," +"\"w\":"+r.width+ "," + "\"h\":"+r.height + "},";
				
				// Correlates to whether or not the sprite is rotated as part of atlas optimization
				str += "\"rotated\":" + rot + ",";
				
				// Correlates to whether or not the sprite was trimmed as part of atlas optimization
				// Not needed with current auto atlas design.
				str += "\"trimmed\":" + trim + ",";
				
				// offsets for trimming. Don't need for current atlas
				str += "\"spriteSourceSize\":{\"x\":" + 0 + "," + "\"y\":" + 0 + "," +"\"w\":"+r.width+ "," + "\"h\":"+r.height + "},";
				
				// Sprite's full size.
				str += "\"sourceSize\":{\"w\":"+r.width+ "," + "\"h\":"+r.height + "}";
				if (count == rectangleMap.Count)
				{
					str += "}}}";
				}
				else
				{
					str += "},";
				}
			}
			
			return str;
		}

	}
}
