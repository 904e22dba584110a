/*
 * Wraps an entity's compiled render buffer, drawing its parts through it and releasing it on
 * disposal; a non-null buffer is what marks the data valid.
 */
using System.Diagnostics;

namespace devDept.Graphics
{
	public class D3DEntityGraphicsData : EntityGraphicsData
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal EntityBuffer buffer;

		public D3DEntityGraphicsData()
		{
		}

		public D3DEntityGraphicsData(object parent)
			: base(parent)
		{
		}

		public override void Dispose()
		{
			if (null != buffer)
			{
				buffer.Dispose();
				// Clearing the field makes IsValid report false afterwards and lets a repeated
				// Dispose skip the buffer.
				buffer = null;
			}
		}

		public override void DrawBuffer(RenderContextBase context, int part)
		{
			if (null == buffer)
			{
				((RenderContext)context).ThrowEntityNotCompiledError(this);
			}
			buffer.Draw(context, part);
		}

		public override void DrawBuffer(RenderContextBase context, bool nextPart)
		{
			if (null == buffer)
			{
				((RenderContext)context).ThrowEntityNotCompiledError(this);
			}
			buffer.Draw(context, nextPart);
		}

		public override bool IsValid()
		{
			return null != buffer;
		}
	}
}
