// Engine stand-in: a renderer's materials (held state; nothing is drawn).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[0];

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length > 0) sharedMaterials[0] = value; else sharedMaterials = new Material[] { value }; }
		}

		// a blank renderer gets a blank material when one is asked for
		public Material material
		{
			get
			{
				if (sharedMaterial == null) sharedMaterial = new Material((Shader)null);
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				if (sharedMaterials.Length == 0) sharedMaterial = new Material((Shader)null);
				return sharedMaterials;
			}
			set { sharedMaterials = value; }
		}
	}
}
