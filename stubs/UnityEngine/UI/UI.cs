// Stand-in for the Unity UI namespace: src/ names it in usings only.
namespace UnityEngine.UI { }
