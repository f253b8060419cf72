// Stand-in for the Unity UI namespace: src/ names it in usings only (a namespace reaches another assembly only through a type in it).
namespace UnityEngine.UI { class Namespace { } }
