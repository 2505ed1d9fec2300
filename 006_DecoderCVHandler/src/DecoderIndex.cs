namespace DecoderCVHandler
{
    /// <summary>
    /// The form only creates it (decIndex); the decoder index files are read by DecoderHandler.
    /// </summary>
    public class DecoderIndex
    {
    }
}
