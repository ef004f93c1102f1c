namespace ValdaLor.Clients {
    /// <summary>
    /// Класс для настроек режима отображения интерфейса
    /// </summary>
    public class Location {
        /// <summary>
        /// Id города
        /// </summary>
        public int CityId { get; set; }
        /// <summary>
        /// Id региона
        /// </summary>
        public int RegionId { get; set; }
    }
}
