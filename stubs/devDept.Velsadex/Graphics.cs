// Stands in for the devDept (Velsadex) renderer's graphics layer that the renderer code in src/ (the global-namespace files) builds on: the
// render context, an entity's graphics data and its compiled buffer. Nothing is drawn here.
using System;

namespace devDept.Graphics
{
    public abstract class RenderContextBase
    {
    }

    public class RenderContext : RenderContextBase
    {
        /// <summary>Drawing an entity whose buffer was never compiled is an error.</summary>
        public void ThrowEntityNotCompiledError(EntityGraphicsData data)
            => throw new InvalidOperationException($"The entity graphics data ({data?.GetType().Name}) is not compiled.");
    }

    /// <summary>A compiled vertex buffer of one entity; the stand-in holds no graphics memory.</summary>
    public class EntityBuffer : IDisposable
    {
        public void Draw(RenderContextBase context, int part)
        {
        }

        public void Draw(RenderContextBase context, bool nextPart)
        {
        }

        public void Dispose()
        {
        }
    }

    public abstract class EntityGraphicsData : IDisposable
    {
        protected EntityGraphicsData()
        {
        }

        protected EntityGraphicsData(object parent) => Parent = parent;

        public object Parent { get; }

        public abstract void Dispose();

        public abstract void DrawBuffer(RenderContextBase context, int part);

        public abstract void DrawBuffer(RenderContextBase context, bool nextPart);

        public abstract bool IsValid();
    }
}

// The suite imports the entities namespace without naming a type of it.
namespace devDept.Velsadex.Entities { internal static class NamespaceMarker { } }
