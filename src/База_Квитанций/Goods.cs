namespace База_Квитанций
{
    /// <summary>
    /// One sale line from the input JSON; Registr sends each field to the register, one item at a
    /// time.
    /// </summary>
    public class Goods
    {
        /// <summary>
        /// Наименование товара
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Количество
        /// </summary>
        public double CountGoods { get; set; }
        /// <summary>
        /// Цена
        /// </summary>
        public double Price { get; set; }
        /// <summary>
        /// Тип начисления
        /// </summary>
        public int PaymentType { get; set; }
        /// <summary>
        /// Тип номенклатурной единицы
        /// </summary>
        public int ItemType { get; set; }
    }
}
