namespace База_Квитанций
{
    public class ValuesCheck
    {
        /// <summary>
        /// When Test is true, ZReport, CheckType and Goods are never read.
        /// </summary>
        public bool Test { get; set; }
        public bool ZReport { get; set; }
        /// <summary>
        /// Вид документа.
        /// </summary>
        public int CheckType { get; set; }
        /// <summary>
        /// Товары.
        /// </summary>
        public Goods[] Goods { get; set; }
    }
}
