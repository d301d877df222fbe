namespace DashRunner
{
    /// <summary>
    /// The three fields of one line of smsgateways.csv.
    /// </summary>
    public class SmsGateway
    {
        public SmsGateway(string Carrier, string Gateway, string Country)
        {
            carrier = Carrier;
            gateway = Gateway;
            country = Country;
        }

        public string carrier { get; set; }
        public string gateway { get; set; }
        public string country { get; set; }
    }
}
