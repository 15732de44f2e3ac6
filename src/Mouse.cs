namespace GenericHid
{
    /// <summary>
    /// The mouse models the program knows: the wired one (product 0x103B) and the wireless one
    /// (0x103A).
    /// </summary>
    public enum Mouse
    {
        MA960U_有线,
        MA960U_无线
    }

    /// <summary>
    /// A vendor and product ID pair of a known model.
    /// </summary>
    public struct intvp
    {
        public int VendorId;
        public int pid;

        public intvp(int vendorId, int productId)
        {
            VendorId = vendorId;
            pid = productId;
        }
    }
}
