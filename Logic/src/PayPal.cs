/*
 * Turns an error code string from PayPal into a human-readable message and holds static connection
 * settings for the PayPal NVP API. GetErrorMessageDeails trims the code and answers 10762
 * directly. For any other code it parses the text to an int and looks it up in a switch. Unknown
 * numbers fall back to a generic message that echoes the input, and text that cannot be parsed
 * gets a generic message without it. The credential fields are computed once when the type
 * initializes and are shared by every caller in the process.
 */
using System;
using System.Linq;

namespace Logic
{
    /// <summary>
    /// A static class, so it has no instances; every field below is process-wide shared state, set
    /// once during type initialization before first use.
    /// </summary>
    public static class Paypal
    {
        #region Global Paypal variable
        /// <summary>
        /// These three fields are public and writable, but strCredentials copies their values
        /// during type initialization, so assigning them later does not change the credential
        /// string.
        /// </summary>
        public static string strUsername = "merchant_api1.shop.example";
        public static string strPassword = "YOUR_PAYPAL_API_PASSWORD";
        public static string strSignature = "YOUR_PAYPAL_API_SIGNATURE";
        /// <summary>
        /// Builds name=value pairs joined with '&amp;'. Static initializers run in textual order,
        /// so this line must stay below the three fields it reads. Moved above them, it would
        /// concatenate nulls, which C# treats as empty, giving "USER=&amp;PWD=&amp;SIGNATURE=".
        /// Values are inserted as-is without encoding, so they must not contain '&amp;' or '=' or
        /// the pairs would split differently.
        /// </summary>
        public static string strCredentials = "USER=" + strUsername + "&PWD=" + strPassword + "&SIGNATURE=" + strSignature;
        /// <summary>
        /// Read from the PaypalNVPServer app setting once during type initialization; if the key is
        /// absent this is null, and later edits to the setting are not reflected because the value
        /// is captured only once.
        /// </summary>
        public static string strNVPSandboxServer = System.Configuration.ConfigurationManager.AppSettings["PaypalNVPServer"];
        public static string strAPIVersion = "66.0";
        #endregion

        /// <summary>
        /// Always returns a non-null string unless ErrorCode is null. In that case the Trim call
        /// below throws NullReferenceException outside the try block, and it reaches the caller.
        /// Some known codes map to success or warning texts, such as 10571, 10574 and 15008, rather
        /// than failures, so the returned text alone does not tell whether a payment failed.
        /// </summary>
        public static string GetErrorMessageDeails(string ErrorCode)
        {
            // Compared as trimmed text, so " 10762 " matches here but "010762" or "+10762" does
            // not. Those fall through to the parse below, which turns them into 10762 and reaches
            // the case with the same message, so both paths give identical output.
            if (ErrorCode.Trim() == "10762")
            {
               
                // Returned before any parsing, so this input never enters the try block and cannot
                // hit the generic fallback.
                return "Gateway Decline This transaction cannot be processed. The CVV provide is invalid. The CVV is between 3-4 digits long.";
            }
            else
            {
                // Covers only parsing and lookup; the 10762 shortcut and the null case above run
                // outside it.
                try
                {
                    // Convert.ToInt32 parses with NumberStyles.Integer under the current culture,
                    // allowing surrounding whitespace and a leading sign. For example, "10001"
                    // gives 10001, "+10001" also gives 10001, and "-5" gives -5, which goes to
                    // default. "" or "10a" throws FormatException, and "99999999999" exceeds Int32
                    // and throws OverflowException. Both exceptions land in the catch below.
                    int code = Convert.ToInt32(ErrorCode.Trim());
                    // Each case returns at once, and the compiler rejects duplicate labels, so
                    // every code maps to exactly one text. An integer without a case goes to
                    // default, which appends ErrorCode untrimmed. For example, input " 99999"
                    // produces the generic text ending in ": 99999." because the leading space is
                    // kept.
                    switch (code)
                    {
                        // Codes in the 100xx and 101xx range return short texts about receiving
                        // limits, rate limiting, sender risk and payment action availability.
                        case 10001: return "Receiving Limit exceeded";
                        case 10002: return "You've exceeded the receiving limit. This transaction can't be completed.";
                        case 10004: return "This transaction cannot be processed.";
                        case 10014: return "API call was rate limited. The API call has been denied as it has exceeded the permissible call rate limit.";
                        // The 10069 and 10102 texts carry instructions for the user: to contact
                        // support, or to retry later or choose another payment action.
                        case 10069: return "Payment refused due to risk; user notification necessary. Payment could not be completed due to a sender account issue. Please notify the user to contact PayPal Customer Support.";
                        case 10102: return "PaymentAction of Order Temporarily Unavailable PaymentAction of Order is temporarily unavailable. Please try later or use other PaymentAction.";
                        // 10215 to 10220 are soft descriptor notices; their texts report
                        // truncation, removed characters or an ignored descriptor, not a declined
                        // payment.
                        case 10215: return "Soft Descriptor truncated The soft descriptor passed in was truncated";
                        case 10216: return "Confirmed address required Transaction refused because a confirmed address is not available";
                        case 10217: return "Soft Descriptor City truncated The SoftDescriptorCity field was truncated";
                        case 10218: return "Soft Descriptor modified Illegal characters were removed from the SoftDescriptor field";
                        case 10219: return "Soft Descriptor City modified Illegal characters were removed from the SoftDescriptorCity field";
                        case 10220: return "Soft Descriptor's ignored The Merchant is not enabled to pass SoftDescriptor or SoftDescriptorCity";
                        // 104xx codes return texts about invalid request amounts: a missing order
                        // total, the single-transaction maximum, mixed cart currencies, and
                        // invalid item, shipping, handling or tax totals.
                        case 10401: return "Transaction refused because of an invalid argument. Order total is missing.";
                        case 10414: return "Transaction refused because of an invalid argument. The amount exceeds the maximum amount for a single transaction.";
                        case 10417: return "Transaction cannot complete. Instruct the customer to retry the transaction using an alternative payment method from the customers PayPal wallet. The transaction did not complete with the customers selected payment method.";
                        case 10418: return "Transaction refused because of an invalid argument. The currencies of the shopping cart amounts must be the same.";
                        case 10422: return "Customer must choose new funding sources. The customer must return to PayPal to select new funding sources.";
                        case 10426: return "Transaction refused because of an invalid argument. Item total is invalid.";
                        case 10427: return "Transaction refused because of an invalid argument. Shipping total is invalid.";
                        case 10428: return "Transaction refused because of an invalid argument. Handling total is invalid.";
                        case 10429: return "Transaction refused because of an invalid argument. Tax total is invalid.";
                        case 10431: return "Item amount is invalid. Item amount is invalid.";
                        case 10432: return "Invalid argument Invoice ID value exceeds maximum allowable length.";
                        // 105xx codes begin here. Several distinct codes share one text, such as
                        // 10534 and 10541, or 10523 and 10547, so a message alone cannot be traced
                        // back to a single code.
                        case 10500: return "Invalid Configuration This transaction cannot be processed due to an invalid merchant configuration. Occurs when you have not agreed to the billing agreement.";
                        case 10501: return "Invalid Configuration This transaction cannot be processed due to an invalid merchant configuration. Occurs when the billing agreement is disabled or inactive.";
                        case 10502: return "This transaction cannot be processed. Please use a valid credit card. The credit card used is expired.";
                        // 10504 and 10762 both concern an invalid CVV but return different texts;
                        // 10748 covers a CVV that is required and missing.
                        case 10504: return "The CVV2 is invalid. This transaction cannot be processed. Please enter a valid Credit Card Verification Number. The credit card verification code (CVC) provided is invalid. The CVC is between 3 and 4 digits long.";
                        case 10505: return "Gateway Decline This transaction cannot be processed. The transaction was refused because the AVS response returned the value of N  ";
                        case 10507: return "Invalid Configuration This transaction cannot be processed. Please contact PayPal Customer Service. Your PayPal account is restricted. Contact PayPal for more information.";
                        case 10508: return "This transaction cannot be processed. Please enter a valid credit card expiration date. The expiration date must be a two-digit month and four-digit year.";
                        case 10509: return "This transaction cannot be processed. You must submit an IP address of the buyer with each API call.";
                        case 10510: return "The credit card type is not supported. Try another card type. The credit card type entered is not currently supported by PayPal.";
                        case 10511: return "This transaction cannot be processed. The merchant selected a value for the PaymentAction field that is not supported.";
                        case 10512: return "This transaction cannot be processed. Please enter a first name. The first name of the buyer is required for this merchant.";
                        case 10513: return "This transaction cannot be processed. Please enter a last name. The last name of the buyer is required for this merchant.";
                        case 10519: return "Please enter a credit card. The credit card field was blank.";
                        case 10520: return "This transaction cannot be processed. The total amount and item amounts do not match.";
                        case 10521: return "This transaction cannot be processed. Please enter a valid credit card. The credit card entered is invalid.";
                        case 10523: return "This transaction cannot be processed. None. This is a PayPal internal error.";
                        case 10525: return "This transaction cannot be processed. The amount to be charged is zero. The merchant entered an amount of zero.";
                        case 10526: return "This transaction cannot be processed. The currency is not supported at this time. The currency code entered is not supported.";
                        case 10527: return "This transaction cannot be processed. Please enter a valid credit card number and type. The credit card entered is invalid.";
                        case 10534: return "Gateway Decline This transaction cannot be processed. Please enter a valid credit card number and type. The credit card entered is currently restricted by PayPal. Contact PayPal for more information.";
                        case 10535: return "This transaction cannot be processed. \nPlease enter a valid credit card number and type. \nThe credit card entered is invalid.";
                        // 10536 asks for a new invoice ID because the supplied one is already tied
                        // to an earlier transaction of the same merchant.
                        case 10536: return "The transaction was refused as a result of a duplicate invoice ID supplied. Attempt with a new invoice ID. The merchant entered an invoice ID that is already associated with a transaction by the same merchant. By default  ";
                        case 10537: return "Filter Decline This transaction cannot be processed. The transaction was declined by the country filter managed by the merchant. To accept this transaction  ";
                        case 10538: return "Filter Decline This transaction cannot be processed. The transaction was declined by the maximum amount filter managed by the merchant. To accept this transaction  ";
                        case 10539: return "Filter Decline This transaction cannot be processed. The transaction was declined by PayPal. Contact PayPal for more information.";
                        case 10540: return "The transaction cannot be processed due to an invalid address. The transaction was declined by PayPal because of an invalid address.";
                        case 10541: return "Gateway Decline This transaction cannot be processed. Please enter a valid credit card number and type. The credit card entered is currently restricted by PayPal. Contact PayPal for more information.";
                        case 10542: return "This transaction cannot be processed. Please enter a valid email address. The email address provided by the buyer is in an invalid format.";
                        case 10544: return "Gateway Decline This transaction cannot be processed. The transaction was declined by PayPal. Contact PayPal for more information.";
                        case 10545: return "Gateway Decline This transaction cannot be processed. The transaction was declined by PayPal because of possible fraudulent activity. Contact PayPal for more information.";
                        case 10546: return "Gateway Decline This transaction cannot be processed. The transaction was declined by PayPal because of possible fraudulent activity on the IP address. Contact PayPal for more information.";
                        case 10547: return "This transaction cannot be processed. None. This is a PayPal internal error.";
                        // 10548 to 10552 describe problems with the merchant account, such as not
                        // being a business account, Direct Payment being disabled, or an
                        // unconfirmed email, rather than problems with the buyer's card.
                        case 10548: return "Invalid Configuration This transaction cannot be processed. The merchant's account is not able to process transactions. The merchant account attempting the transaction is not a business account at PayPal. Check your account settings.";
                        case 10549: return "Invalid Configuration This transaction cannot be processed. The merchant's account is not able to process transactions. The merchant account attempting the transaction is not able to process Direct Payment transactions. Contact PayPal for more information.";
                        case 10550: return "Invalid Configuration This transaction cannot be processed. Access to Direct Payment was disabled for your account. Contact PayPal for more information.";
                        case 10552: return "Invalid Configuration This transaction cannot be processed. The merchant account attempting the transaction does not have a confirmed email address with PayPal. Check your account settings.";
                        case 10553: return "Gateway Decline This transaction cannot be processed. The merchant attempted a transaction where the amount exceeded the upper limit for that merchant.";
                        // 10554, 10555 and 10556 return the same AVS text, so callers see no
                        // difference among them.
                        case 10554: return "Payment declined by your AVS Risk Controls Setting.";
                        case 10555: return "Payment declined by your AVS Risk Controls Setting.";
                        case 10556: return "Payment declined by your AVS Risk Controls Setting.";
                        case 10557: return "Profile preference setting. A profile preference is set to automatically deny certain transactions.";
                        case 10558: return "Currency Not Supported for Card Type. Your processor is unable to process the Card Type in the currency requested. Please try another card type.";
                        case 10561: return "There's an error with this transaction. Please enter complete billing address.  ";
                        case 10562: return "This transaction cannot be processed. Please enter a valid credit card expiration year.";
                        case 10563: return "This transaction cannot be processed. Please enter a valid credit card expiration month.";
                        case 10564: return "Gateway Decline This transaction cannot be processed. There was a problem processing this transaction.";
                        case 10565: return "Merchant country unsupported The merchant country is not supported.     ";
                        case 10566: return "Credit card type unsupported The credit card type is not supported. Canadian merchants receiving this error for a Canadian-issued Visa debit card  ";
                        case 10567: return "A Start Date or Issue Number is required.  ";
                        case 10570: return "Authorization is not supported for this funding source. Authorization is not supported for this funding source.";
                        // 10571 returns an approval text through the same path as the declines, so
                        // code that decides success must look at the code itself, not at whether
                        // this method returned text.
                        case 10571: return "Transaction approved  ";
                        case 10574: return "Credit card verified This card authorization verification is not a payment transaction. DCC zero amount authorization error. This is not an error message. This message is a verification message returned with the acknowledgment status: Ack=SuccessWithWarning.";
                        case 10575: return "The API Operation is not allowed. The API Operation is not allowed for the transaction being referenced. DCC zero amount authorizations cannot be captured  ";
                        case 10576: return "Invalid configuration. A customer service phone number is required to process transactions. Please add a customer service phone number to your PayPal account or contact PayPal for more info.";
                        case 10578: return "Unable to make this transaction. Unable to make this transaction. It is possible that the amount would exceed the spending limit of the payer.";
                        // 10606 and 10626 refuse the buyer or the transaction on risk grounds.
                        case 10606: return "Buyer cannot pay. Transaction rejected  ";
                        case 10626: return "Risk Transaction refused due to risk model.";
                        // 10701 to 10718 cover billing address fields and 10719 to 10736 mirror
                        // them for the shipping address, naming the field in each text. Several
                        // codes return identical text, such as 10734 and 10735.
                        case 10701: return "There's an error with this transaction. Please enter a valid billing address.";
                        case 10702: return "There's an error with this transaction. Please enter a valid address1 in the billing address.";
                        case 10703: return "There's an error with this transaction. Please enter a valid address2 in the billing address.";
                        case 10704: return "There's an error with this transaction. Please enter a valid city in the billing address.";
                        case 10705: return "There's an error with this transaction. Please enter a valid state in the billing address.";
                        case 10706: return "There's an error with this transaction. Please enter a valid postal code in the billing address.";
                        case 10707: return "There's an error with this transaction. Please enter a valid country in the billing address.";
                        case 10708: return "There's an error with this transaction. Please enter a complete billing address.";
                        case 10709: return "There's an error with this transaction. Please enter an address1 in the billing address.";
                        case 10710: return "There's an error with this transaction. Please enter a city in the billing address.";
                        case 10711: return "There's an error with this transaction. Please enter your state in the billing address.";
                        case 10712: return "There's an error with this transaction. Please enter your five digit postal code in the billing address.";
                        case 10713: return "There's an error with this transaction. Please enter a country in the billing address.";
                        case 10714: return "There's an error with this transaction. Please enter a valid billing address.";
                        case 10715: return "There's an error with this transaction. Please enter a valid state in the billing address.";
                        case 10716: return "There's an error with this transaction. Please enter your five digit postal code in the billing address.";
                        case 10717: return "There's an error with this transaction. Please enter a valid postal code in the billing address.";
                        case 10718: return "There's an error with this transaction. Please enter a valid city and state in the billing address.";
                        case 10719: return "There's an error with this transaction. Please enter a valid shipping address.";
                        case 10720: return "There's an error with this transaction. Please enter a valid address1 in the shipping address.";
                        case 10721: return "There's an error with this transaction. Please enter a valid address2 in the shipping address.";
                        case 10722: return "There's an error with this transaction. Please enter a valid city in the shipping address.";
                        case 10723: return "There's an error with this transaction. Please enter a valid state in the shipping address.";
                        case 10724: return "There's an error with this transaction. Please enter your five digit postal code in the shipping address.";
                        case 10725: return "There's an error with this transaction. Please enter a valid country in the shipping address.";
                        case 10726: return "There's an error with this transaction. Please enter a complete shipping address.";
                        case 10727: return "There's an error with this transaction. Please enter an address1 in the shipping address.";
                        case 10728: return "There's an error with this transaction. Please enter a city in the shipping address.";
                        case 10729: return "There's an error with this transaction. Please enter your state in the shipping address.";
                        case 10730: return "There's an error with this transaction. Please enter your five digit postal code in the shipping address.";
                        case 10731: return "There's an error with this transaction. Please enter a country in the shipping address.";
                        case 10732: return "There's an error with this transaction. Please enter a valid shipping address.";
                        case 10733: return "There's an error with this transaction. Please enter a valid state in the shipping address.";
                        case 10734: return "There's an error with this transaction. Please enter your five digit postal code in the shipping address.";
                        case 10735: return "There's an error with this transaction. Please enter your five digit postal code in the shipping address.";
                        case 10736: return "There's an error with this transaction. Please enter a valid city and state in the shipping address.";
                        // 10744 to 10747 concern country codes and IP address format. From 10748
                        // on, the codes cover CVV requirements, state codes, bank declines and
                        // merchant configuration.
                        case 10744: return "This transaction cannot be processed. Please enter a valid country code in the billing address.";
                        case 10745: return "This transaction cannot be processed. Please enter a valid country code in the shipping address.";
                        case 10746: return "This transaction cannot be processed. Please use a valid country on the billing address.";
                        case 10747: return "This transaction cannot be processed. The merchant entered an IP address that was in an invalid format. The IP address must be in a format such as 123.456.123.456.";
                        case 10748: return "This transaction cannot be processed without a Credit Card Verification Number. The merchant's configuration requires a CVV to be entered  ";
                        case 10750: return "There's an error with this transaction. Please enter a valid state in the shipping address.";
                        case 10751: return "There's an error with this transaction. Please enter a valid state in the billing address. The merchant provided an address either in the United States or Canada  ";
                        case 10752: return "Transaction cannot be processed. Please use a different payment card. The transaction was declined by the issuing bank  ";
                        case 10754: return "Gateway Decline This transaction cannot be processed. The transaction was declined by PayPal. Contact PayPal for more information.";
                        case 10755: return "This transaction cannot be processed due to an unsupported currency. The currency code entered by the merchant is not supported.";
                        case 10756: return "Gateway Decline The transaction cannot be processed. The country and billing address associated with this credit card do not match. None. This is a PayPal internal error.";
                        // 10758 points at the merchant's API username or password, not at buyer
                        // input, so a buyer cannot resolve it by re-entering card data.
                        case 10758: return "Invalid Configuration There's been an error due to invalid API username and/or password. The API username or password is incorrect for this merchant.";
                        case 10759: return "Gateway Decline This transaction cannot be processed. Please enter a valid credit card number and type. The transaction was declined by PayPal. Contact PayPal for more information.";
                        case 10760: return "Invalid Configuration This transaction cannot be processed. The country listed for your business address is not currently supported. The merchant's country of residence listed in their PayPal account is not currently supported to allow Direct Payment transactions.";
                        case 10761: return "Gateway Decline This transaction cannot be processed. Please check the status of your first transaction before placing another order. The transaction was declined because PayPal is currently processing a transaction by the same buyer for the same amount. Can occur when a buyer submits multiple  ";
                        // Reached only for inputs that parse to 10762 without trimming to exactly
                        // "10762", such as "010762"; it returns the same text as the early branch.
                        case 10762: return "Gateway Decline This transaction cannot be processed. The CVV provide is invalid. The CVV is between 3-4 digits long.";
                        case 10763: return "This transaction cannot be processed. None - this is a PayPal internal error.";
                        case 10764: return "This transaction cannot be processed at this time. Please try again later. This transaction cannot be processed at this time. Please try again later. Please try again later. Ensure you have passed the correct CVV and address info for the buyer. If creating a recurring profile  ";
                        // 11xxx codes cover seller restrictions, self-payment, duplicate message
                        // submission IDs and Fraud Management Filter outcomes; 11610 reports a
                        // pending review rather than a refusal.
                        case 11068: return "Seller restriction. All sellers restricted.";
                        case 11302: return "Cannot pay self The transaction was refused because you cannot send money to yourself.";
                        case 11607: return "Duplicate request for specified Message Submission ID. The specified Message Submission ID (specified in MSGSUBID parameter) is a duplicate; result parameters of the original request are attached.";
                        case 11610: return "Payment Pending your review in Fraud Management Filters Payment Pending your review in Fraud Management Filters";
                        case 11611: return "Transaction blocked by your settings in FMF Transaction blocked by your settings in FMF";
                        case 11612: return "Could not process your request to accept/deny the transaction Could not process your request to accept/deny the transaction";
                        case 11821: return "This transaction cannot be processed This transaction cannot be processed because it has already been denied by a Fraud Management Filter You cannot capture a payment after it has been denied by a Fraud Management Filter. You can control whether a Fraud Management Filter denies a transaction by changing the filter's settings in the profile.";
                        // 12000 and 12001 return the same 3-D Secure text. 12203 and the 13xxx
                        // codes after it report a rollback, refusals affecting the buyer or
                        // seller, and a user agreement violation.
                        case 12000: return "Transaction is not compliant due to missing or invalid 3-D Secure authentication values. Transaction is not compliant due to missing or invalid 3-D Secure authentication values. Check ECI  ";
                        case 12001: return "Transaction is not compliant due to missing or invalid 3-D Secure authentication values. Transaction is not compliant due to missing or invalid 3-D Secure authentication values. Check ECI  ";
                        case 12203: return "Instant payment required for 3PXO. Instant Payment in 3PXO cannot be pending. The transaction has been rolled back. 3PXO = Third party checkout";
                        case 13112: return "Cannot Pay Seller. The Buyer will not be able to Pay the seller for this Transaction.";
                        case 13113: return "Buyer Cannot Pay. The Buyer cannot pay with PayPal for this transaction. Inform the buyer that PayPal declined the transaction and to contact PayPal Customer Service for more information: https://www.paypal.com/contactus.";
                        case 13122: return "Transaction refused This transaction cannot be completed because it violates the PayPal User Agreement.";
                        case 13751: return "Could not provide identical response to original transaction. Original transaction completed successfully; however  ";
                        // 15xxx codes are gateway and processor results. 15005 and 15006 share one
                        // text containing embedded newline characters, like 10535, so how they
                        // break depends on where the caller shows them. 15008 reports completion
                        // rather than an error.
                        case 15001: return "Gateway Decline This transaction cannot be processed. The transaction was rejected by PayPal because of excessive failures over a short period of time for this credit card. Contact PayPal for more information.";
                        case 15002: return "Gateway Decline This transaction cannot be processed. The transaction was declined by PayPal. Contact PayPal for more information.";
                        case 15003: return "Invalid Configuration This transaction cannot be processed. The transaction was declined because the merchant does not have a valid commercial entity agreement on file with PayPal. Contact PayPal for more information.";
                        case 15004: return "Gateway Decline This transaction cannot be processed. Please enter a valid Credit Card Verification Number. The transaction was declined because the CVV entered does not match the credit card.";
                        case 15005: return "This transaction cannot be processed.\nThe transaction was declined by the issuing bank.";
                        case 15006: return "This transaction cannot be processed.\nThe transaction was declined by the issuing bank.";
                        case 15007: return "Processor Decline This transaction cannot be processed. Please use a valid credit card. The transaction was declined by the issuing bank because of an expired credit card. The merchant should attempt another card.";
                        case 15008: return "This transaction has been completed ";
                        case 15009: return "This transaction cannot be processed. All shopping cart items must be in the same currency.";
                        case 15011: return "Gateway Decline This credit card was issued from an unsupported country.";
                        // This is the last explicit case; codes above 15012, or gaps between
                        // listed values such as 15010, use the default below.
                        case 15012: return "CE agreement is not accepted The CE agreement for processing Mastercard is not accepted.";

                        // See Error Codes Appendix for Express Checkout 
                        // https://developer.paypal.com/docs/classic/api/errorcodes/#107
                        // https://developer.paypal.com/docs/classic/api/errorcodes/#100
                        // https://developer.paypal.com/docs/classic/api/errorcodes/#109
                        // https://developer.paypal.com/docs/classic/api/errorcodes/#108
                        // https://developer.paypal.com/docs/classic/api/errorcodes/#113
                        // https://developer.paypal.com/docs/classic/api/errorcodes/#105
                        // https://developer.paypal.com/docs/classic/api/errorcodes/#103
                        // https://developer.paypal.com/docs/classic/api/errorcodes/#115
                        default: return "This transaction can not be processed. Please enter valid card information. Applicaiton Error code :" + ErrorCode + ".";
                    }
                }
                catch (Exception ex)
                {
                    // Reached when the trimmed code is empty, non-numeric or outside Int32 range.
                    // Unlike default, this text omits the code, and the caught exception is
                    // discarded, so this method keeps no record of the original input.
                    return "This transaction can not be processed. Please enter valid card information.";
                }
            }
        }
    }
}
