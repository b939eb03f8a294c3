// Stand-in for Apple's CoreGraphics bindings: geometry, and a context that keeps the current transform
// instead of painting.
using System.Collections.Generic;
using System.Numerics;

namespace CoreGraphics;

public record struct CGPoint (nfloat X, nfloat Y);

public record struct CGSize (nfloat Width, nfloat Height);

public record struct CGRect (nfloat X, nfloat Y, nfloat Width, nfloat Height);

public class CGContext
{
	Matrix3x2 ctm = Matrix3x2.Identity;
	readonly Stack<Matrix3x2> saved = new ();
	public void TranslateCTM (nfloat tx, nfloat ty) => ctm = Matrix3x2.CreateTranslation ((float) tx, (float) ty) * ctm;
	public void ScaleCTM (nfloat sx, nfloat sy) => ctm = Matrix3x2.CreateScale ((float) sx, (float) sy) * ctm;
	public void SaveState () => saved.Push (ctm);
	public void RestoreState () => ctm = saved.Pop ();

	// Where a point in user space lands under the current transform.
	internal CGPoint Transform (CGPoint point)
	{
		var v = Vector2.Transform (new Vector2 ((float) point.X, (float) point.Y), ctm);
		return new CGPoint (v.X, v.Y);
	}
}
