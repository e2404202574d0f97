// Stand-in for the Unity engine: textures (with a real PNG encoder), sprites, materials, audio, renderers,
// the animator (with the animation events the host registers) and the camera's projection.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		internal int mWidth, mHeight;
	}

	public class Texture2D : Texture
	{
		readonly TextureFormat mFormat;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			mWidth = width;
			mHeight = height;
			mFormat = textureFormat;
		}

		// Nothing is rendered, so the screen reads as blank pixels.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		// A valid PNG of the texture's size (blank: all pixels zero).
		public byte[] EncodeToPNG()
		{
			int channels = mFormat == TextureFormat.RGB24 ? 3 : 4;
			MemoryStream data = new MemoryStream();
			using (ZLibStream z = new ZLibStream(data, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + mWidth * channels];
				for (int y = 0; y < mHeight; y++)
					z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, (uint)mWidth);
			BigEndian(ihdr, 4, (uint)mHeight);
			ihdr[8] = 8;
			ihdr[9] = (byte)(channels == 3 ? 2 : 6);
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] body)
		{
			byte[] buf = new byte[12 + body.Length];
			BigEndian(buf, 0, (uint)body.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, buf, 4);
			Buffer.BlockCopy(body, 0, buf, 8, body.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + body.Length; i++)
			{
				crc ^= buf[i];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(buf, 8 + body.Length, ~crc);
			s.Write(buf, 0, buf.Length);
		}
	}

	// The phone's camera picture: a texture that plays (blank frames).
	public class WebCamTexture : Texture
	{
		public WebCamTexture() { mWidth = 640; mHeight = 480; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;

		internal Material() { }
	}

	public class AudioClip : Object { }

	// Sound is not played; the source keeps its state as Unity reports it.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class Renderer : Component
	{
		Material mMaterial;
		/// <summary>
		/// Returns the stored material itself; Unity's getter gives the renderer its own copy, so
		/// here a change reaches every renderer sharing it.
		/// </summary>
		public Material material { get { return mMaterial ?? (mMaterial = new Material { mName = "Default-Material" }); } set { mMaterial = value; } }
	}

	public class MeshRenderer : Renderer { }

	// The geometry a MeshRenderer draws (not drawn here): its corners and triangles as given.
	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		internal List<(string trigger, float seconds, string message)> mEvents = new List<(string, float, string)>();

		// Fires the animation events registered for this trigger after their game-time delay.
		public void SetTrigger(string name)
		{
			foreach (var e in mEvents)
				if (e.trigger == name)
				{
					string message = e.message;
					EngineHost.AddTimer(this, e.seconds, () =>
					{
						if (isActiveAndEnabled)
							mGo.SendMessage(message);
					});
				}
		}

		// Back to the default state: pending events of earlier triggers are dropped.
		public void Rebind() { EngineHost.CancelTimers(this); }
	}

	// A perspective camera looking along its transform's forward axis (vertical field of view).
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		float Half { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float k = Screen.height / 2f / Half / (p.z == 0 ? 1 : p.z);
			return new Vector3(Screen.width / 2f + p.x * k, Screen.height / 2f + p.y * k, p.z);
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			float k = Half / (Screen.height / 2f);
			return new Ray(transform.position, transform.rotation * new Vector3((pos.x - Screen.width / 2f) * k, (pos.y - Screen.height / 2f) * k, 1));
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Only the one-type form exists here; Unity also accepts two or three types.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
