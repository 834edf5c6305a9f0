/*
 * Holds one Currencies row for binding; CurrenciesM fills _Status with display text, and
 * IsSelected is a UI flag.
 */
using System;

namespace POS.Model
{
    public class Currency
    {
        public String ID { get; set; }
        public Boolean IsSelected { get; set; }
        public String FullName { get; set; }
        public String CurrencySign { get; set; }
        public String _Status { get; set; }
        public String _Date { get; set; }
        public String _Time { get; set; }
        public String _Year { get; set; }
    }
}
