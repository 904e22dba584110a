/*
 * Abstract base for Redux project actions, whose ToString always returns an empty string.
 */
namespace PrideZa.SMemberStore.Actions
{
    public abstract class ProjectAction : Redux.IAction
    {
        protected ProjectAction()
        { }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
