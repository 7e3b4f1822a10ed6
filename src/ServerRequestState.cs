/// <summary>
/// Three states of a server request; Initial is the implicit zero and so the default.
/// </summary>
public enum ServerRequestState
{
    Initial,
    Completed,
    Error
}
