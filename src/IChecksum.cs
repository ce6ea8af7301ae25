/// <summary>
/// Update(int) uses only the low 8 bits, so Update(0x1FF) adds the byte 0xFF, the same as
/// Update(255). Reset restores Value to its initial value.
/// </summary>
public interface IChecksum {

    #region Public Properties

    /// <summary>
    /// Gets the current checksum value.
    /// </summary>
    /// <value>The checksum value.</value>
    long Value {
        get;
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Resets the checksum to its initial value.
    /// </summary>
    void Reset();

    /// <summary>
    /// Updates the checksum with the int bval.
    /// </summary>
    /// <param name = "value">
    /// the byte is taken as the lower 8 bits of value
    /// </param>
    void Update(int value);

    /// <summary>
    /// Adds the byte array to the data checksum.
    /// </summary>
    /// <param name = "buffer">
    /// an array of bytes
    /// </param>
    void Update(byte[] buffer);

    /// <summary>
    /// Adds the byte array to the data checksum.
    /// </summary>
    /// <param name = "buffer">
    /// the buffer which contains the data
    /// </param>
    /// <param name = "offset">
    /// the offset in the buffer where the data starts
    /// </param>
    /// <param name = "count">
    /// the number of data bytes to add
    /// </param>
    void Update(byte[] buffer, int offset, int count);
    #endregion
}
