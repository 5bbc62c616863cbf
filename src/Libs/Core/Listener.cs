namespace Libs.Core
{
    /// <summary>
    /// An event handler that gets the object that raised the event.
    /// </summary>
    public delegate void Listener<T>(T target);

    /// <summary>
    /// An event handler that gets the object that raised the event and the event's data.
    /// </summary>
    public delegate void Listener<T, D>(T target, D data);
}
