// Stand-in for Easy Save 2's serializers that ES2Init registers; only the bool one is used (NativeBridge's settings).
using System;
using UnityEngine;

public class ES2T<T> : ES2Type { public ES2T() : base(typeof(T)) { } }
public class ES2_bool : ES2T<bool>
{
	public override void Write(object data, ES2Writer writer) { writer.Write((bool)data); }
	public override object Read(ES2Reader reader) { return reader.Read<bool>(); }
}
/// <summary>
/// These serializers have no Write or Read of their own, so saving or loading any of these types
/// throws NotSupportedException in this stub, unlike Easy Save 2, which handles them.
/// </summary>
public class ES2_Vector2 : ES2T<Vector2> { }
public class ES2_Vector3 : ES2T<Vector3> { }
public class ES2_Vector4 : ES2T<Vector4> { }
public class ES2_Texture2D : ES2T<Texture2D> { }
public class ES2_Quaternion : ES2T<Quaternion> { }
public class ES2_Mesh : ES2T<Mesh> { }
public class ES2_Color : ES2T<Color> { }
public class ES2_Color32 : ES2T<Color32> { }
public class ES2_Material : ES2T<Material> { }
public class ES2_Rect : ES2T<Rect> { }
public class ES2_Bounds : ES2T<Bounds> { }
public class ES2_Transform : ES2T<Transform> { }
public class ES2_BoxCollider : ES2T<BoxCollider> { }
public class ES2_CapsuleCollider : ES2T<CapsuleCollider> { }
public class ES2_SphereCollider : ES2T<SphereCollider> { }
public class ES2_MeshCollider : ES2T<MeshCollider> { }
public class ES2_byte : ES2T<byte> { }
public class ES2_char : ES2T<char> { }
public class ES2_decimal : ES2T<decimal> { }
public class ES2_double : ES2T<double> { }
public class ES2_float : ES2T<float> { }
public class ES2_int : ES2T<int> { }
public class ES2_long : ES2T<long> { }
public class ES2_short : ES2T<short> { }
public class ES2_string : ES2T<string> { }
public class ES2_uint : ES2T<uint> { }
public class ES2_ulong : ES2T<ulong> { }
public class ES2_ushort : ES2T<ushort> { }
public class ES2_sbyte : ES2T<sbyte> { }
public class ES2_Enum : ES2T<Enum> { }
public class ES2_Matrix4x4 : ES2T<Matrix4x4> { }
public class ES2_BoneWeight : ES2T<BoneWeight> { }
public class ES2_SkinnedMeshRenderer : ES2T<SkinnedMeshRenderer> { }
