/*
 * Easy Save 2 serializer for Sprite. Write stores the texture, the source rect, a normalised
 * pivot, the pixels per unit and the name, and Read rebuilds the sprite through Sprite.Create from
 * the same fields in the same order.
 */
using UnityEngine;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class ES2_Sprite : ES2Type {
  public ES2_Sprite() : base(typeof(Sprite)) {
    key = 31;
  }

  public override void Write(object data, ES2Writer writer) {
    var sprite = (Sprite)data;
    writer.Write(sprite.texture);
    writer.Write(sprite.rect);
    // The pivot is recovered from the bounds: center.x of 0 gives 0.5, and center.x equal to
    // -extents.x gives 1.
    float pivotx = (-sprite.bounds.center.x / sprite.bounds.extents.x) / 2f + .5f;
    float pivoty = (-sprite.bounds.center.y / sprite.bounds.extents.y) / 2f + .5f;
    writer.Write(new Vector2(pivotx, pivoty));
    // Texture pixels per world unit, the value Sprite.Create takes as pixelsPerUnit.
    writer.Write(sprite.textureRect.width / sprite.bounds.size.x);
    writer.Write(sprite.name);
  }

  public override object Read(ES2Reader reader) {
    // C# evaluates arguments left to right, so the reads happen in the order they were written.
    var sprite = Sprite.Create(reader.Read<Texture2D>(), reader.Read<Rect>(), reader.Read<Vector2>(), reader.Read<float>());
    sprite.name = reader.Read<string>();
    return sprite;
  }
}
