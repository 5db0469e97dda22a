/*
 * A data-access class for a MySQL database of members, RSVPs, payments, donations, invitation
 * links and question answers. Each query method opens its own connection from the "mysqlconn" app
 * setting, runs one SQL statement or stored procedure, and closes the connection. Callers treat an
 * instance as a request object: they set properties such as NAME, MEMBER_ID, EVENTID, SELECTEDYEAR
 * or INVITATION_TYPE first, and each method reads the fields it needs as parameters, so values
 * carry over from one call to the next. Read methods return a filled DataTable or DataSet. Write
 * methods report failure by returning a flag, by throwing, or by setting ERRORMESSAGE, depending
 * on the method. The two insert methods also write the id the database returns back into
 * REFERANCENO.
 */
using System;
using System.Data;
using MySqlConnector;
using System.Configuration;

namespace Logic
{
    public class connection{
        /// <summary>
        /// Request state read by the query methods. Numeric fields start at zero and flags at
        /// false, so a method called before its properties are set sends 0 or false instead of
        /// failing. The string fields declared in this block start as null, unlike those declared
        /// further down, which start empty.
        /// </summary>
        private int member_id = 0;
        private int veg_child = 0;
        private int nonveg_child = 0;
        private int veg_adult = 0;
        private int nonveg_adult = 0;
        /// <summary>
        /// Sent as p_totalamount by both InsertNewRSVP and InsertNewDonation.
        /// </summary>
        private double paymentamount = 0;
        private bool joke = false;
        private bool dance = false;
        private string other;
        private string nameoncard;
        private string groupdetails;
        /// <summary>
        /// Serves as both input and output. The insert methods send it as p_ReferanceNo and as the
        /// starting value of p_rsvp_id, then overwrite it with the id the procedure returns.
        /// GetTransactionDetails later reads it as p_rsvpid.
        /// </summary>
        private string referanceNo;
        /// <summary>
        /// Backs the PAYMENTFOR property; both insert methods send it as p_member_id.
        /// </summary>
        private int paymentBy = 0;
        private bool is_self = false;
        private int requested_by = 0;
        /// <summary>
        /// Backs PAYMENTBYID and is sent as p_payment_by by InsertNewRSVP only.
        /// </summary>
        private int payment_by_id = 0;
        private int payment_type = 0;
        /// <summary>
        /// Sent as p_rsvp_type by the two reports, GetDonationDetails, GetRSVPDetails and the two
        /// link methods. InsertNewRSVP and InsertNewDonation do not use it.
        /// </summary>
        private int invitation_type = 0;
        private string link;
        private string Password;
        private int event_id = 0;
        private int selected_year = 0;
        private decimal donationAmount = 0;

        /// <summary>
        /// Each property is a plain get and set over one field, with no validation or conversion,
        /// so any value a caller assigns reaches the SQL parameters unchanged.
        /// </summary>
        public string NAME { get => name; set => name = value; }
        public string PHONENUM { get => phonenum; set => phonenum = value; }
        public string EMAIL { get => email; set => email = value; }
        public string REFNO { get => refno; set => refno = value; }
        /// <summary>
        /// MEMBER_ID plays different roles by method. It is the member searched or updated in most
        /// methods, the p_payment_by value in InsertNewDonation, and the refno value matched in
        /// GetMemberinfoByRefID.
        /// </summary>
        public int MEMBER_ID { get => member_id; set => member_id = value; }
        public int VEG_CHILD { get => veg_child; set => veg_child = value; }
        public int NONVEG_CHILD { get => nonveg_child; set => nonveg_child = value; }
        public int VEG_ADULT { get => veg_adult; set => veg_adult = value; }
        public int NONVEG_ADULT { get => nonveg_adult; set => nonveg_adult = value; }
        public double PAYMENTAMOUNT { get => paymentamount; set => paymentamount = value; }
        public string CARDNUMBER { get => cardnumber; set => cardnumber = value; }
        public bool JOKE { get => joke; set => joke = value; }
        public bool DANCE { get => dance; set => dance = value; }
        public string OTHER { get => other; set => other = value; }
        public string NAMEONCARD { get => nameoncard; set => nameoncard = value; }
        public string GROUPDETAILS { get => groupdetails; set => groupdetails = value; }
        public string REFERANCENO { get => referanceNo; set => referanceNo = value; }
        /// <summary>
        /// PAYMENTFOR reads and writes the paymentBy field; the property name and the field name do
        /// not match.
        /// </summary>
        public int PAYMENTFOR { get => paymentBy; set => paymentBy = value; }
        public bool SELF { get => is_self; set => is_self = value; }
        public int REQUESTEDBY { get => requested_by; set => requested_by = value; }
        public int PAYMENTBYID { get => payment_by_id; set => payment_by_id = value; }
        public int PAYMENTTYPE { get => payment_type; set => payment_type = value; }
        public int INVITATION_TYPE { get => invitation_type; set => invitation_type = value; }
        public string LINK { get => link; set => link = value; }
        public string PASSWORD { get => Password; set => Password = value; }
        public string USERCOMMENT { get => usercomment; set => usercomment = value; }
        /// <summary>
        /// Sent as p_newemail by both InsertNewRSVP and InsertNewDonation.
        /// </summary>
        public string NEWEMAIL { get => newemail; set => newemail = value; }
        /// <summary>
        /// EVENTID is compared with rsvp_type in SearchMember, sent as p_event_id in GetRSVPReport,
        /// and stored as the event of an answer in InsertQans.
        /// </summary>
        public int EVENTID { get => event_id; set => event_id = value; }
        public int SELECTEDYEAR { get => selected_year; set => selected_year = value; }
        public string TRANSACTIONID { get => transaction_id; set => transaction_id = value; }
        /// <summary>
        /// InsertNewRSVP, InsertNewDonation and InsertQans write this when their command fails.
        /// Nothing here clears it, so a message from an earlier call can remain on the same
        /// instance.
        /// </summary>
        public string ERRORMESSAGE { get => ErrorMessage; set => ErrorMessage = value; }
        public decimal DONATIONAMOUNT { get => donationAmount; set => donationAmount = value; }

        private string conn = "";
        /// <summary>
        /// These string fields start empty rather than null. That lets the string operations on
        /// them work before any property is set, such as the "%" wrapping of name and the length
        /// check on cardnumber.
        /// </summary>
        private string name = "";
        private string phonenum = "";
        private string email = "";
        private string refno = "";
        private string cardnumber = "";
        private string usercomment = "";
        private string newemail = "";
        private string transaction_id = "";
        private string ErrorMessage = "";

        /// <summary>
        /// The connection string is the "mysqlconn" app setting as it stands. If the setting is
        /// missing, the indexer returns null and ToString throws NullReferenceException.
        /// </summary>
        public string GetConnectionString()
        {
            return System.Configuration.ConfigurationManager.AppSettings["mysqlconn"].ToString();
        }

        // Test database connection and return server version info
        public string TestConnection()
        {
            // The connection string is read inside the try, so a missing setting is also reported
            // as a FAILED string; the method never throws.
            try
            {
                using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
                {
                    sqlconn.Open();
                    // This is reached only after Open succeeds; the using block closes the
                    // connection on return.
                    return "SUCCESS - Server: " + sqlconn.ServerVersion;
                }
            }
            catch (Exception ex)
            {
                // When there is no inner exception, the text ends with " | " and nothing after it.
                return "FAILED: " + ex.Message + " | " + (ex.InnerException?.Message ?? "");
            }
        }

        public DataTable SearchMember()
        {
            DataTable dt = new DataTable();
            // The fname column joins both first names. For example, fname "A" with fname2 "B"
            // gives "A and B", while a null or empty fname2 gives just "A": IFNULL turns null into
            // '', and the CASE adds " and " only when fname2 has length. Only rows with is_valid =
            // 1 whose rsvp_type equals the bound event value are returned, and member id 13 is
            // excluded. A member with several matching RSVPs appears once per RSVP.
            string sql = @"SELECT m.id,
                    CONCAT(m.fname, CASE WHEN LENGTH(IFNULL(m.fname2,'')) > 0 THEN ' and ' ELSE '' END, IFNULL(m.fname2,'')) AS fname,
                    m.lname, m.email, m.phonenum, m.address1, m.address2, m.zip, m.state,
                    m.added_by, m.refno, r.rsvpid, e.name
                    FROM memberinfo m
                    INNER JOIN rsvpdiwali r ON m.id = r.member_id
                    LEFT JOIN eventsinfo e ON r.event_id = e.id
                    WHERE r.is_valid = 1
                    AND (m.fname LIKE @name OR m.lname LIKE @name OR m.fname2 LIKE @name)
                    AND r.rsvp_type = @event
                    AND m.id NOT IN (13)
                    ORDER BY m.fname, m.fname2";
            // Each query method creates and disposes its own connection and command, so no
            // connection outlives a call and the instance holds nothing open between calls.
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand(sql, sqlconn))
            {
                sqlconn.Open();
                // NAME is wrapped in % for a substring match, so NAME "an" matches any name
                // containing "an". An empty NAME matches every row that has at least one non-null
                // name column.
                cmd.Parameters.AddWithValue("@name", "%" + name + "%");
                // EVENTID is the value compared with r.rsvp_type, not with r.event_id.
                cmd.Parameters.AddWithValue("@event", event_id);
                // The adapter takes column names and types from the result, so an empty result
                // gives a table that has columns but no rows.
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        public DataTable SearchMemberByNumber()
        {
            DataTable dt = new DataTable();
            // Uses the same name joining as SearchMember but appends the last name after a space:
            // "A", "B", "C" gives "A and B C". With no RSVP join, this returns at most the rows
            // for MEMBER_ID, and none for id 13.
            string sql = @"SELECT m.id,
                    CONCAT(m.fname, CASE WHEN LENGTH(IFNULL(m.fname2,'')) > 0 THEN ' and ' ELSE '' END, IFNULL(m.fname2,''), ' ', m.lname) AS fname,
                    m.lname, m.email, m.phonenum, m.address1, m.address2, m.zip, m.state, m.added_by, m.refno
                    FROM memberinfo m
                    WHERE m.id = @memberid AND m.id NOT IN (13)
                    ORDER BY m.fname, m.fname2";
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand(sql, sqlconn))
            {
                sqlconn.Open();
                cmd.Parameters.AddWithValue("@memberid", member_id);
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        public DataTable GetAllMemberUpdateRequest()
        {
            DataTable dt = new DataTable();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("GetUpdateRequest", sqlconn))
            {
                // The procedure takes no parameters and reads no instance field; the columns are
                // whatever it selects.
                cmd.CommandType = CommandType.StoredProcedure;
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        public DataTable SearchMemberForTransactionHistory()
        {
            DataTable dt = new DataTable();
            // Rows without a tx_date are excluded, so only RSVPs with a recorded transaction date
            // appear, and each member's rows are listed newest first. Unlike SearchMember, there
            // is no is_valid or rsvp_type filter.
            string sql = @"SELECT m.id, m.fname, m.fname2, m.lname, m.email, m.phonenum,
                    r.rsvpid, r.tx_date, r.tx_status, r.totalamount, r.rsvp_type
                    FROM memberinfo m
                    INNER JOIN rsvpdiwali r ON m.id = r.member_id
                    WHERE (m.fname LIKE @name OR m.lname LIKE @name OR m.fname2 LIKE @name)
                    AND r.tx_date IS NOT NULL
                    ORDER BY m.fname, m.fname2, r.tx_date DESC";
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand(sql, sqlconn))
            {
                sqlconn.Open();
                cmd.Parameters.AddWithValue("@name", "%" + name + "%");
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        /// <summary>
        /// Both filters default to empty strings, so a caller can pass only a user id or only an
        /// email; the procedure decides how an empty value is treated.
        /// </summary>
        public DataTable GetMemberInfoToResetPassword(string userid = "", string emailid = "")
        {
            DataTable dt = new DataTable();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getMemberInfoToResetPassword", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("p_username", userid);
                cmd.Parameters.AddWithValue("p_emailid", emailid);
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        public DataTable GetEmailList()
        {
            DataTable dt = new DataTable();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getEmillist", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        public DataTable GetEventsList()
        {
            DataTable dt = new DataTable();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getAllEvents", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        /// <summary>
        /// The report filters come from the instance, so NAME, SELECTEDYEAR, EVENTID and
        /// INVITATION_TYPE must be set before the call. The two flags are sent as 1 or 0.
        /// </summary>
        public DataTable GetRSVPReport(bool paidbyother, bool ispaid)
        {
            DataTable dt = new DataTable();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getRSVPReportSP", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("p_name", name);
                cmd.Parameters.AddWithValue("p_paidbyother", paidbyother ? 1 : 0);
                cmd.Parameters.AddWithValue("p_year", selected_year);
                cmd.Parameters.AddWithValue("p_event_id", event_id);
                cmd.Parameters.AddWithValue("p_isPaid", ispaid ? 1 : 0);
                cmd.Parameters.AddWithValue("p_rsvp_type", invitation_type);
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        /// <summary>
        /// Uses the same filter set as GetRSVPReport, except that PAYMENTTYPE is sent in place of
        /// EVENTID.
        /// </summary>
        public DataTable GetPaymentReport(bool paidbyother, bool ispaid)
        {
            DataTable dt = new DataTable();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getPaymentReport", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("p_name", name);
                cmd.Parameters.AddWithValue("p_paidbyother", paidbyother ? 1 : 0);
                cmd.Parameters.AddWithValue("p_payment_type", payment_type);
                cmd.Parameters.AddWithValue("p_year", selected_year);
                cmd.Parameters.AddWithValue("p_isPaid", ispaid ? 1 : 0);
                cmd.Parameters.AddWithValue("p_rsvp_type", invitation_type);
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            // Mask credit card numbers: show only the last four digits
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The result must have a CardNumber column, or the row indexer throws
                // ArgumentException. A null cell reads as an empty string and is left unchanged.
                string card = dt.Rows[i]["CardNumber"].ToString();
                // Values of four characters or fewer stay unchanged. "4111111111111111" becomes
                // "XXXX-XXXX-XXXX-1111". An already masked "XXXX-XXXX-XXXX-1111" maps to the same
                // text again, so masking it twice changes nothing.
                if (card.Length > 4)
                {
                    dt.Rows[i]["CardNumber"] = "XXXX-XXXX-XXXX-" + card.Substring(card.Length - 4, 4);
                }
            }
            return dt;
        }
        public DataTable GetAllMember()
        {
            DataTable dt = new DataTable();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getAllMember", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        public DataTable GetAllMemberWithEventLink()
        {
            DataTable dt = new DataTable();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getAllMemberEventLink", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        public DataTable GetAllTransactions()
        {
            DataTable dt = new DataTable();
            // The LEFT JOIN keeps transactions whose member_id has no memberinfo row; their name
            // columns come back null. Results are newest first, with no member or event filter.
            string sql = @"SELECT r.rsvpid, m.fname, m.fname2, m.lname,
                    r.totalamount, r.tx_date, r.tx_status, r.rsvp_type,
                    r.card_no, r.payment_by, r.member_id
                    FROM rsvpdiwali r
                    LEFT JOIN memberinfo m ON r.member_id = m.id
                    WHERE r.tx_date IS NOT NULL
                    ORDER BY r.tx_date DESC";
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand(sql, sqlconn))
            {
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        public DataTable GetMemberinfoByEmailOrRef()
        {
            DataTable dt = new DataTable();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getMemberinfoForRSVP", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                // Both EMAIL and REFNO are sent; the procedure decides how the two are combined.
                cmd.Parameters.AddWithValue("p_email", email);
                cmd.Parameters.AddWithValue("p_refno", refno);
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        /// <summary>
        /// The payment_type argument shadows the field, so the argument is sent and PAYMENTTYPE is
        /// ignored. The member comes from MEMBER_ID.
        /// </summary>
        public DataTable GetPaymentinfoByID(int payment_type)
        {
            DataTable dt = new DataTable();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getPaymentInfoByID", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("p_id", member_id);
                cmd.Parameters.AddWithValue("p_payment_type", payment_type);
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        public DataTable GetMemberinfoByID()
        {
            DataTable dt = new DataTable();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getMemberInfoByID", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("p_id", member_id);
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        public DataTable GetMemberinfoByRefID()
        {
            DataTable dt = new DataTable();
            // refno is compared with MEMBER_ID, so the reference number to look up must be put in
            // MEMBER_ID before the call.
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("SELECT id, fname, fname2, lname, email, phonenum, address1, address2, zip, state, lastupdated, added_by, refno FROM memberinfo WHERE refno = @Refid", sqlconn))
            {
                sqlconn.Open();
                cmd.Parameters.AddWithValue("@Refid", member_id);
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// Gets an id for MEMBER_ID from getNewRSVPID through the Int32 output parameter
        /// p_ReferenceNo and returns it as text. It does not change REFERANCENO. If the procedure
        /// leaves the parameter null, its value is DBNull and the method returns an empty string.
        /// </summary>
        public string GetNewRSVPID1()
        {
            string rsvpId = "";

            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getNewRSVPID", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("p_member_id", member_id);
                MySqlParameter returnParam = new MySqlParameter("p_ReferenceNo", MySqlDbType.Int32);
                returnParam.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(returnParam);
                sqlconn.Open();
                cmd.ExecuteNonQuery();
                rsvpId = cmd.Parameters["p_ReferenceNo"].Value.ToString();
            }
            return rsvpId;


        }
        public DataTable GetDonationDetails()
        {
            DataTable dt = new DataTable();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getDonationDetails", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("p_member_id", member_id);
                // Reads MEMBER_ID and INVITATION_TYPE. The type is taken from the instance rather
                // than fixed to the 2 that InsertNewDonation writes.
                cmd.Parameters.AddWithValue("p_rsvp_type", invitation_type);
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        public DataSet GetRSVPDetails()
        {
            DataSet ds = new DataSet();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getRSVPDetails", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("p_member_id", member_id);
                cmd.Parameters.AddWithValue("p_rsvp_type", invitation_type);
                sqlconn.Open();
                // Filling a DataSet turns each result set the procedure returns into its own
                // table, in order, named Table, Table1 and so on.
                new MySqlDataAdapter(cmd).Fill(ds);
            }
            return ds;
        }
        public DataTable GetTransactionDetails()
        {
            DataTable dt = new DataTable();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getTransactionDetails", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                // Reads REFERANCENO. After InsertNewRSVP or InsertNewDonation, it holds the id
                // just returned, so the insert and this read can run in that order on one
                // instance.
                cmd.Parameters.AddWithValue("p_rsvpid", REFERANCENO);
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        public DataSet GetLinkinfoByMemberID()
        {
            DataSet ds = new DataSet();
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand("getLinkByMemberID", sqlconn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("p_member_id", member_id);
                sqlconn.Open();
                // As in GetRSVPDetails, each result set becomes a separate table in the DataSet.
                new MySqlDataAdapter(cmd).Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// Records an RSVP with meal counts, payment and preferences through
        /// insertMemberinfoForRSVP. PAYMENTFOR is sent as the member the RSVP is for and
        /// PAYMENTBYID as the payer. A failure sets ERRORMESSAGE and throws to the caller.
        /// </summary>
        public void InsertNewRSVP(int type)
        {
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            {
                // Open sits before the try, so a connection failure propagates without setting
                // ERRORMESSAGE. Only failures while building or running the command are recorded.
                sqlconn.Open();
                try
                {
                    // CARDNUMBER must not be null here, because the mask below reads its Length.
                    using (MySqlCommand cmd = new MySqlCommand("insertMemberinfoForRSVP", sqlconn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("p_member_id", PAYMENTFOR);
                        cmd.Parameters.AddWithValue("p_veg_child", veg_child);
                        cmd.Parameters.AddWithValue("p_nonveg_child", nonveg_child);
                        cmd.Parameters.AddWithValue("p_nonveg_adult", nonveg_adult);
                        cmd.Parameters.AddWithValue("p_veg_adult", veg_adult);
                        cmd.Parameters.AddWithValue("p_totalamount", paymentamount);
                        cmd.Parameters.AddWithValue("p_payment_by", payment_by_id);
                        // The stored card number is always rebuilt as a fixed mask plus the last
                        // four characters, so the full number never reaches the database. For
                        // example, "4111111111111111" is stored as "XXXX-XXXX-XXXX-1111". A card
                        // number shorter than four characters is kept whole after the mask.
                        cmd.Parameters.AddWithValue("p_card_no", "XXXX-XXXX-XXXX-" + (cardnumber.Length >= 4 ? cardnumber.Substring(cardnumber.Length - 4, 4) : cardnumber));
                        // The transaction status is always the fixed text "Success", whatever the
                        // other fields hold.
                        cmd.Parameters.AddWithValue("p_tx_status", "Success");
                        cmd.Parameters.AddWithValue("p_newemail", newemail);
                        cmd.Parameters.AddWithValue("p_is_self", is_self);
                        cmd.Parameters.AddWithValue("p_jokes", joke);
                        cmd.Parameters.AddWithValue("p_dance", dance);
                        cmd.Parameters.AddWithValue("p_other", other);
                        cmd.Parameters.AddWithValue("p_group_details", groupdetails);
                        cmd.Parameters.AddWithValue("p_nameoncard", nameoncard);
                        cmd.Parameters.AddWithValue("p_ReferanceNo", referanceNo);
                        cmd.Parameters.AddWithValue("p_requested_by", requested_by);
                        // The type argument, not INVITATION_TYPE, sets p_rsvp_type.
                        cmd.Parameters.AddWithValue("p_rsvp_type", type);
                        cmd.Parameters.AddWithValue("p_comments", usercomment);
                        cmd.Parameters.AddWithValue("p_transactionid", transaction_id);
                        cmd.Parameters.AddWithValue("p_donationAmount", donationAmount);
                        MySqlParameter returnParam = new MySqlParameter("p_rsvp_id", MySqlDbType.Int32);
                        returnParam.Direction = ParameterDirection.InputOutput;
                        // The current REFERANCENO is the starting value of this InputOutput
                        // parameter, so a value left over from an earlier call on the same
                        // instance is sent too.
                        returnParam.Value = referanceNo;
                        cmd.Parameters.Add(returnParam);
                        cmd.ExecuteNonQuery();
                        // The value the procedure leaves in p_rsvp_id replaces REFERANCENO as
                        // text; a null result becomes an empty string.
                        referanceNo = cmd.Parameters["p_rsvp_id"].Value.ToString();
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                    // A bare throw rethrows with the original stack trace, so callers see the same
                    // exception after ERRORMESSAGE is set.
                    throw;
                }
            }
        }
        /// <summary>
        /// Returns true once the procedure runs without error and false on any exception, including
        /// a missing connection setting. The exception is discarded, so the caller cannot see the
        /// reason. The affected row count is not checked, so an unknown MEMBER_ID still returns
        /// true.
        /// </summary>
        public bool UpdateMemberPassword(string password)
        {
            try
            {
                using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
                {
                    using (MySqlCommand cmd = new MySqlCommand("updateUserPassword", sqlconn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("p_memberid", member_id);
                        cmd.Parameters.AddWithValue("p_newpassword", password);
                        sqlconn.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// The phonenum argument shadows the PHONENUM field, so the argument is what gets stored.
        /// NAME goes into p_fname, and the second first name and last name are sent empty. The
        /// method returns true or false with the same meaning as UpdateMemberPassword.
        /// </summary>
        public bool InsertMemberRequest(string phonenum, string street, string city, string zip, string state, string aptno, string comments)
        {
            try
            {
                using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
                {
                    using (MySqlCommand cmd = new MySqlCommand("AddNewMember_request", sqlconn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("p_fname", name);
                        cmd.Parameters.AddWithValue("p_fname2", "");
                        cmd.Parameters.AddWithValue("p_lname", "");
                        cmd.Parameters.AddWithValue("p_email", email);
                        cmd.Parameters.AddWithValue("p_phonenum", phonenum);
                        cmd.Parameters.AddWithValue("p_address1", street);
                        cmd.Parameters.AddWithValue("p_address2", city);
                        cmd.Parameters.AddWithValue("p_zip", zip);
                        cmd.Parameters.AddWithValue("p_state", state);
                        cmd.Parameters.AddWithValue("p_aptno", aptno);
                        cmd.Parameters.AddWithValue("p_comments", comments);
                        sqlconn.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Writes the comment and sets is_valid to isActive in the same statement, so both columns
        /// change on every call. Returns false on any exception. An id that matches no row still
        /// returns true, because the row count is not checked.
        /// </summary>
        public bool UpdateMemberComments(string comments, bool isActive)
        {
            try
            {
                using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
                {
                    sqlconn.Open();
                    using (MySqlCommand cmd = new MySqlCommand("UPDATE memberinfo SET comments = @comments, is_valid = @isActive WHERE id = @memberid", sqlconn))
                    {
                        cmd.Parameters.AddWithValue("@memberid", member_id);
                        cmd.Parameters.AddWithValue("@comments", comments);
                        cmd.Parameters.AddWithValue("@isActive", isActive);
                        cmd.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Records a donation through insertMemberinfoForDonation. Unlike InsertNewRSVP, the payer
        /// is MEMBER_ID rather than PAYMENTBYID, and the RSVP type is fixed to 2. As there, a failure
        /// sets ERRORMESSAGE and throws to the caller.
        /// </summary>
        public void InsertNewDonation()
        {
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            {
                // As in InsertNewRSVP, Open is outside the try, so only command failures set
                // ERRORMESSAGE, and CARDNUMBER must not be null.
                sqlconn.Open();
                try
                {
                    using (MySqlCommand cmd = new MySqlCommand("insertMemberinfoForDonation", sqlconn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("p_member_id", PAYMENTFOR);
                        cmd.Parameters.AddWithValue("p_totalamount", paymentamount);
                        cmd.Parameters.AddWithValue("p_payment_by", member_id);
                        // Same masking as in InsertNewRSVP: only the last four card characters are
                        // sent, and input shorter than four characters is kept whole.
                        cmd.Parameters.AddWithValue("p_card_no", "XXXX-XXXX-XXXX-" + (cardnumber.Length >= 4 ? cardnumber.Substring(cardnumber.Length - 4, 4) : cardnumber));
                        cmd.Parameters.AddWithValue("p_tx_status", "Success");
                        cmd.Parameters.AddWithValue("p_is_self", is_self);
                        cmd.Parameters.AddWithValue("p_nameoncard", nameoncard);
                        cmd.Parameters.AddWithValue("p_ReferanceNo", referanceNo);
                        cmd.Parameters.AddWithValue("p_requested_by", requested_by);
                        cmd.Parameters.AddWithValue("p_usercomment", usercomment);
                        cmd.Parameters.AddWithValue("p_newemail", newemail);
                        cmd.Parameters.AddWithValue("p_transactionid", transaction_id);
                        cmd.Parameters.AddWithValue("p_rsvp_type", 2);
                        MySqlParameter returnParam = new MySqlParameter("p_rsvp_id", MySqlDbType.Int32);
                        returnParam.Direction = ParameterDirection.InputOutput;
                        returnParam.Value = referanceNo;
                        cmd.Parameters.Add(returnParam);
                        cmd.ExecuteNonQuery();
                        // REFERANCENO is written back the same way as in InsertNewRSVP, so it ends
                        // up holding the id from p_rsvp_id.
                        referanceNo = cmd.Parameters["p_rsvp_id"].Value.ToString();
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                    throw;
                }
            }
        }
        /// <summary>
        /// Stores the answer flags for question qid under MEMBER_ID and EVENTID. Unlike the two
        /// insert methods, a failed command here is only recorded in ERRORMESSAGE and not rethrown,
        /// so the caller learns of it only by checking ERRORMESSAGE. A failure to open the
        /// connection is not caught at all.
        /// </summary>
        public void InsertQans(int qid, bool yes, bool no, bool notans)
        {
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            {
                sqlconn.Open();
                try
                {
                    // When the new row collides with an existing unique key, the three flags are
                    // overwritten in place instead of adding a row, so answering the same question
                    // again updates the stored answer. Which columns form that key is set by the
                    // table.
                    using (MySqlCommand cmd = new MySqlCommand(@"INSERT INTO qans (member_id, qid, yes, a_no, not_ans, event_id)
                        VALUES (@member_id, @qid, @yes, @a_no, @not_ans, @event_id)
                        ON DUPLICATE KEY UPDATE yes=@yes, a_no=@a_no, not_ans=@not_ans", sqlconn))
                    {
                        cmd.Parameters.AddWithValue("@member_id", member_id);
                        cmd.Parameters.AddWithValue("@qid", qid);
                        cmd.Parameters.AddWithValue("@yes", yes);
                        cmd.Parameters.AddWithValue("@a_no", no);
                        cmd.Parameters.AddWithValue("@not_ans", notans);
                        cmd.Parameters.AddWithValue("@event_id", event_id);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                }
            }
        }
        /// <summary>
        /// Inserts an invitation link for MEMBER_ID, LINK and INVITATION_TYPE and returns the id
        /// from p_rsvp_id. If the procedure leaves that parameter null, ToString gives "" and
        /// Convert.ToInt32 throws FormatException. No exception is caught here.
        /// </summary>
        public int InsertNewLink()
        {
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            {
                using (MySqlCommand cmd = new MySqlCommand("insertLinkforInvitation", sqlconn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("p_member_id", member_id);
                    cmd.Parameters.AddWithValue("p_link", link);
                    cmd.Parameters.AddWithValue("p_rsvp_type", invitation_type);
                    MySqlParameter returnParam = new MySqlParameter("p_rsvp_id", MySqlDbType.Int32);
                    returnParam.Direction = ParameterDirection.Output;
                    returnParam.Value = 0;
                    cmd.Parameters.Add(returnParam);
                    sqlconn.Open();
                    cmd.ExecuteNonQuery();
                    return Convert.ToInt32(cmd.Parameters["p_rsvp_id"].Value.ToString());
                }
            }
        }
        /// <summary>
        /// Sends the rsvpid argument as the input p_rsvp_id, alongside MEMBER_ID, LINK and
        /// INVITATION_TYPE. Nothing is read back, and failures throw to the caller.
        /// </summary>
        public void UpdateLink(int rsvpid)
        {
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            {
                using (MySqlCommand cmd = new MySqlCommand("UpdateLinkforInvitation", sqlconn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("p_member_id", member_id);
                    cmd.Parameters.AddWithValue("p_link", link);
                    cmd.Parameters.AddWithValue("p_rsvp_type", invitation_type);
                    MySqlParameter returnParam = new MySqlParameter("p_rsvp_id", MySqlDbType.Int32);
                    returnParam.Direction = ParameterDirection.Input;
                    returnParam.Value = rsvpid;
                    cmd.Parameters.Add(returnParam);
                    sqlconn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Sets both flags for MEMBER_ID in one statement. Any failure throws to the caller and
        /// does not set ERRORMESSAGE.
        /// </summary>
        public void UpdateEmailProcessing(bool is_inbox, bool is_spam)
        {
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            {
                sqlconn.Open();
                using (MySqlCommand cmd = new MySqlCommand("UPDATE memberinfo SET is_inbox = @is_inbox, is_spam = @is_spam WHERE id = @member_id", sqlconn))
                {
                    cmd.Parameters.AddWithValue("@member_id", member_id);
                    cmd.Parameters.AddWithValue("@is_inbox", is_inbox);
                    cmd.Parameters.AddWithValue("@is_spam", is_spam);
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// The member_id parameter shadows the field, so the argument chooses the row and MEMBER_ID
        /// is ignored. It writes is_valid, the same column UpdateMemberComments sets.
        /// </summary>
        public void UpdateMemberActiveStatus(int member_id, bool is_active)
        {
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            {
                sqlconn.Open();
                using (MySqlCommand cmd = new MySqlCommand("UPDATE memberinfo SET is_valid = @is_valid WHERE id = @member_id", sqlconn))
                {
                    cmd.Parameters.AddWithValue("@member_id", member_id);
                    cmd.Parameters.AddWithValue("@is_valid", is_active);
                    cmd.ExecuteNonQuery();
                }
            }
        }
        public DataTable GetEmailVerificationReport()
        {
            DataTable dt = new DataTable();
            // Lists every member, including those with is_valid = 0, sorted by first names, with
            // no filter taken from the instance.
            string sql = @"SELECT id, fname, fname2, lname, email,
                    is_valid, email_verify_id, lastupdated
                    FROM memberinfo ORDER BY fname, fname2";
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand(sql, sqlconn))
            {
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
        public DataTable GetAllTransactionsByMember_Id()
        {
            DataTable dt = new DataTable();
            // Unlike GetAllTransactions, rows with no tx_date are kept; MySQL sorts nulls lowest,
            // so with DESC they come last. The event name comes through a LEFT JOIN and is null
            // when event_id has no eventsinfo row.
            string sql = @"SELECT r.rsvpid, r.member_id, r.totalamount,
                    r.tx_date, r.tx_status, r.rsvp_type, r.card_no,
                    r.payment_by, r.added_date, e.name AS event_name
                    FROM rsvpdiwali r
                    LEFT JOIN eventsinfo e ON r.event_id = e.id
                    WHERE r.member_id = @memberId
                    ORDER BY r.tx_date DESC";
            using (MySqlConnection sqlconn = new MySqlConnection(GetConnectionString()))
            using (MySqlCommand cmd = new MySqlCommand(sql, sqlconn))
            {
                // Parameters are read only when the command runs, so adding them before or after
                // Open, as the methods here do both ways, gives the same result.
                cmd.Parameters.AddWithValue("@memberId", member_id);
                sqlconn.Open();
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
    }
}
