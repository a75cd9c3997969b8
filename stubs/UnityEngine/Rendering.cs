// Stand-in for UnityEngine (Unity 4), written for this project: renderers, meshes, textures,
// materials and sprites as plain named placeholders (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine {

public class Renderer : Component {
	Material mat;
	bool own;   // the material is this renderer's own copy
	public bool enabled { get; set; } = true;
	internal override bool On { get { return enabled; } }
	// Like Unity, reading `material` gives this renderer its own copy of a shared material.
	public Material material {
		get {
			if (!own) { mat = mat == null ? new Material { name = "Default-Diffuse" } : (Material)Instantiate(mat); own = true; }
			return mat;
		}
		set { mat = value; own = true; }
	}
	internal override void CopyFrom(Component src, Dictionary<object, object> map) { base.CopyFrom(src, map); own = false; }
}

public class MeshRenderer : Renderer { }

public class SkinnedMeshRenderer : Renderer {
	readonly Dictionary<int, float> weights = new Dictionary<int, float>();
	public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
}

public sealed class SpriteRenderer : Renderer {
	public Sprite sprite { get; set; }
}

public sealed class MeshFilter : Component {
	public Mesh mesh { get; set; }
}

public sealed class Mesh : Object { }

public class Texture : Object { }

public sealed class Texture2D : Texture { }

public class Material : Object {
	public Texture mainTexture { get; set; }
}

public sealed class Sprite : Object {
	public Rect rect { get; private set; }
	public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
		return new Sprite { rect = rect, name = texture == null ? "" : texture.name };
	}
}
}
