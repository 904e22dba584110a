/*
 * Three layout choices for a task's views; Horizontal is the zero default.
 */
namespace SyneLin.PlugIn.Framework;

public enum TypeLayout
{
    Horizontal,
    Vertical,
    Left
}
