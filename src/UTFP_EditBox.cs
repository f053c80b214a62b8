/*
 * A text box that, when flagged as a quantity or price field, filters typed characters, steps the
 * value with the Up and Down arrows by lot size or tick size, and blocks spaces. SetLotQty and
 * SetTickSize load those step sizes from a ScripData; without them the defaults of 1 and 0.05
 * apply. Focus handling applies to every instance: gaining focus selects the text, and leaving an
 * empty box puts 0 in it. GetDisplayQty, GetActualQty and GetPrice parse the text back and return
 * 0 when it does not parse.
 */
using NorenPlugin;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EquitySipPlugin
{
    public class UTFP_EditBox : UFT_TextBox
    {
        public int iLotQty = 1;
        /// <summary>
        /// Decimal places used when the arrow keys rewrite a price.
        /// </summary>
        int iPreci = 2;
        public double dTickSize = 0.05;

        public bool SetAsQtyFeild { get; set; }
        public bool SetASPriceFeild { get; set; }
        public bool AllowNegative { get; set; }

        const double MAX_PRICE = 999999999.0;
        private ScripData curScripInfo;

        protected override void OnInitialized(EventArgs e)
        {
            if (SetAsQtyFeild || SetASPriceFeild)
            {
                FontSize = 14;
                FontWeight = FontWeights.SemiBold;
                HorizontalContentAlignment = HorizontalAlignment.Right;
            }

            base.OnInitialized(e);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (String.IsNullOrEmpty(e.Text))
            {
                base.OnPreviewTextInput(e);
                return;
            }

            if (SetAsQtyFeild || SetASPriceFeild)
            {
                if (e.Text == " ")
                {
                    e.Handled = true;
                    return;
                }

                Regex regex;
                if (SetAsQtyFeild)
                    regex = new Regex("^[0-9]"); //regex that matches qty only
                else
                    regex = new Regex(@"^[0-9.-]", RegexOptions.CultureInvariant); //regex that matches prices allowing only numbers, dot and minus

                // Only the first character of the typed text is tested.
                e.Handled = !regex.IsMatch(e.Text);

                if (SetASPriceFeild)
                {
                    // Checks the text as it is before this character is added. Text that does not
                    // parse counts as 0 and passes.
                    Double.TryParse(Text, out double value);
                    if (value > MAX_PRICE)
                    {
                        e.Handled = true;
                        return;
                    }
                }

                // When the whole text is selected, as it is after focus arrives, an accepted
                // character replaces it. For example, typing 5 over a selected 100 leaves 5.
                if (!e.Handled && (!String.IsNullOrEmpty(Text) && (SelectionLength == Text.Length)))
                {
                    Text = e.Text;
                    CaretIndex = Text.Length;
                    e.Handled = true;
                    return;
                }
                else if (SetASPriceFeild)
                {
                    if (e.Text == "." && Text.Contains("."))
                    {
                        e.Handled = true;
                        return;
                    }
                    else if (e.Text == "-")
                    {
                        // A second minus is refused. With the caret past the start, the minus is
                        // placed in front of the text rather than at the caret. With the caret at
                        // the start, the base class inserts it normally.
                        if (Text.Contains("-"))
                        {
                            e.Handled = true;
                            return;
                        }
                        else if (CaretIndex != 0)
                        {
                            Text = "-" + Text;
                            e.Handled = true;
                            return;
                        }
                    }
                }
            }

            base.OnPreviewTextInput(e);
        }

        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            if (!String.IsNullOrEmpty(Text))
            {
                // Selecting all on focus is what lets the first typed character replace the old
                // value in OnPreviewTextInput.
                CaretIndex = Text.Length;
                this.SelectAll();
            }
            base.OnPreviewGotKeyboardFocus(e);
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            if (!String.IsNullOrEmpty(Text))
            {
                CaretIndex = Text.Length;
            }
            base.OnGotKeyboardFocus(e);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // An empty box or a lone minus becomes 0 or -0 when focus leaves, so the Get methods
            // read a number.
            if (String.IsNullOrEmpty(Text))
            {
                Text = "0";
            }
            else if (Text == "-")
            {
                Text = "-0";
            }

            base.OnLostKeyboardFocus(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up)
            {
                if (SetAsQtyFeild)
                {
                    Int64.TryParse(Text, out Int64 Qty);
                    // Steps by the lot size, so 50 with a lot of 25 becomes 75. Text that does not
                    // parse starts from 0.
                    Qty += iLotQty;
                    Text = Qty.ToString();
                    CaretIndex = Text.Length;
                }
                else if (SetASPriceFeild)
                {
                    Double.TryParse(Text, out double _lPrice);
                    // Adds one tick and rewrites the value with iPreci decimals through the N
                    // format, which also inserts group separators in cultures that use them. A
                    // step past MAX_PRICE is dropped, and the key goes no further.
                    _lPrice += dTickSize;
                    if (_lPrice > MAX_PRICE)
                        return;

                    Text = String.Format("{0:N" + iPreci.ToString() + "}", _lPrice);
                    CaretIndex = Text.Length;
                }
            }
            else if (e.Key == Key.Down)
            {
                if (SetAsQtyFeild)
                {
                    Int64.TryParse(Text, out Int64 Qty);
                    Qty -= iLotQty;
                    // Quantity never goes below 0.
                    if (Qty < 0)
                        Qty = 0;

                    Text = Qty.ToString();
                    CaretIndex = Text.Length;
                }
                else if (SetASPriceFeild)
                {
                    Double.TryParse(Text, out double _lPrice);
                    _lPrice -= dTickSize;

                    // For example, 0.03 less a 0.05 tick is -0.02, which becomes 0.00 unless
                    // negatives are allowed.
                    if (_lPrice < 0 && !AllowNegative)
                        _lPrice = 0;

                    Text = String.Format("{0:N" + iPreci.ToString() + "}", _lPrice);
                    CaretIndex = Text.Length;
                }
            }

            if (e.Key == Key.Space)
            {
                if (SetAsQtyFeild || SetASPriceFeild)
                {
                    e.Handled = true;
                    return;
                }
            }

            if (SetASPriceFeild)
            {
                // Letter keys are swallowed only once the value already exceeds MAX_PRICE.
                if (e.Key >= Key.A && e.Key <= Key.Z)
                {
                    Double.TryParse(Text, out double _lVal);
                    if (_lVal > MAX_PRICE)
                    {
                        e.Handled = true;
                        return;
                    }
                }

                if (e.Key == Key.Subtract || e.Key == Key.OemMinus) //minus key
                {
                    // An empty box becomes -0; otherwise a value of zero or more gets a leading
                    // minus, so 12.5 becomes -12.5. The key is always handled, so it never inserts
                    // a minus at the caret and never removes one.
                    if (AllowNegative && String.IsNullOrEmpty(Text))
                    {
                        Text = "-0";
                    }

                    if (AllowNegative && !Text.Contains("-"))
                    {
                        Double.TryParse(Text, out double _lVal);
                        if (_lVal >= 0)
                            Text = "-" + Text;
                    }

                    e.Handled = true;
                    return;
                }
            }

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Sets the lot qty from the scrip info, or 1 when no scrip info is given or the exchange is traded in lots
        /// </summary>
        /// <param name="scripInfo">scrip info</param>
        public void SetLotQty(ScripData scripInfo = null)
        {
            int lotQty = 1;
            curScripInfo = null;
            if (scripInfo != null)
            {
                curScripInfo = scripInfo;
                if(!ExchangePref.IsExchLoggedInLots(scripInfo.Exchange))
                    lotQty = scripInfo.LotSize;
            }

            // A zero or negative LotSize falls back to 1. The box is then reset to one step,
            // discarding whatever was typed.
            if (lotQty > 0)
            {
                iLotQty = lotQty;
            }
            else
            {
                iLotQty = 1;
            }

            Text = iLotQty.ToString();
        }

        public void SetTickSize(ScripData scripInfo = null)
        {
            // Without scrip data the previous precision and tick stay. Zero or negative values
            // from either source revert to 2 decimals and a 0.05 tick.
            if (scripInfo != null)
            {
                iPreci = scripInfo.PreciPoints;
                dTickSize = scripInfo.TickSize;
            }

            if (iPreci <= 0)
            {
                iPreci = 2;
            }

            if (dTickSize <= 0.0)
            {
                dTickSize = 0.05;
            }
        }

        public Int64 GetDisplayQty()
        {
            try
            {
                Int64.TryParse(Text, out Int64 qty);
                return qty;
            }
            catch
            {
            }

            return 0;
        } 
        public Int64 GetActualQty()
        {
            try
            {
                Int64.TryParse(Text, out Int64 qty);
                // On lot-based exchanges the text holds lots, so it is multiplied out: 3 lots of
                // 50 gives 150.
                if (curScripInfo != null && ExchangePref.IsExchLoggedInLots(curScripInfo.Exchange))
                {
                    return qty * curScripInfo.LotSize;
                }
                else
                    return qty;
            }
            catch
            {
            }

            return 0;
        }

        public double GetPrice()
        {
            try
            {
                // Parsing uses the current culture and allows group separators, so the values
                // written by the arrow steps read back correctly.
                double.TryParse(Text, out double price);
                return price;
            }
            catch
            {
            }

            return 0;
        }
    }
}
