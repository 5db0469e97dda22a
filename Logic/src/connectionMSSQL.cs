/*
 * Runs named SQL Server stored procedures for members, events, RSVPs, payments, donations and
 * invitation links, and returns their rows as a DataTable or DataSet or writes records. An
 * instance works as a parameter holder: callers set its properties first, then call a method that
 * builds a fresh SqlConnection from the "sqlconn" app setting and copies those fields into
 * procedure parameters. The insert methods write back into the same fields. They put the
 * procedure's returned id into REFERANCENO and any failure message into ERRORMESSAGE, so a later
 * call on the same instance, such as GetTransactionDetails, sees them. Card numbers are cut to
 * their last four characters before being stored or reported.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
namespace Logic
{
    public class connectionMSSQL
    {

        private string conn = "";
        private string name = "";
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        private string phonenum = "";
        public string PHONENUM
        {
            get { return phonenum; }
            set { phonenum = value; }
        }
        private string email = "";
        public string EMAIL
        {
            get { return email; }
            set { email = value; }
        }

        private string refno = "";
        public string REFNO
        {
            get { return refno; }
            set { refno = value; }
        }

        private int member_id = 0;
        public int MEMBER_ID
        {
            get { return member_id; }
            set { member_id = value; }
        }

        /// <summary>
        /// The four meal counts are passed to InsertNewRSVP exactly as set, with no range check in
        /// this code.
        /// </summary>
        private int veg_child = 0;
        public int VEG_CHILD
        {
            get { return veg_child; }
            set { veg_child = value; }
        }

        private int nonveg_child = 0;
        public int NONVEG_CHILD
        {
            get { return nonveg_child; }
            set { nonveg_child = value; }
        }

        private int veg_adult = 0;
        public int VEG_ADULT
        {
            get { return veg_adult; }
            set { veg_adult = value; }
        }

        private int nonveg_adult = 0;
        public int NONVEG_ADULT
        {
            get { return nonveg_adult; }
            set { nonveg_adult = value; }
        }

        private double paymentamount = 0;
        public double PAYMENTAMOUNT
        {
            get { return paymentamount; }
            set { paymentamount = value; }
        }

        /// <summary>
        /// Holds the full number as set by the caller, but the insert methods store only
        /// "XXXX-XXXX-XXXX-" plus its last four characters. They read its Length, so it must not be
        /// null when an insert runs.
        /// </summary>
        private string cardnumber = "";
        public string CARDNUMBER
        {
            get { return cardnumber; }
            set { cardnumber = value; }
        }

        private bool joke = false;
        public bool JOKE
        {
            get { return joke; }
            set { joke = value; }
        }

        private bool dance = false;
        public bool DANCE
        {
            get { return dance; }
            set { dance = value; }
        }

        private string other = "";
        public string OTHER
        {
            get { return other; }
            set { other = value; }
        }

        private string nameoncard = "";
        public string NAMEONCARD
        {
            get { return nameoncard; }
            set { nameoncard = value; }
        }

        private string groupdetails = "";
        public string GROUPDETAILS
        {
            get { return groupdetails; }
            set { groupdetails = value; }
        }

        private string referanceNo = "";
        public string REFERANCENO
        {
            get { return referanceNo; }
            set { referanceNo = value; }
        }

        private int paymentBy = 0;
        public int PAYMENTFOR
        {
            get { return paymentBy; }
            set { paymentBy = value; }
        }

        /// <summary>
        /// Both insert methods send is_self, requested_by, nameoncard, newemail and transaction_id.
        /// Only InsertNewRSVP also sends the joke, dance, other and group detail fields.
        /// </summary>
        private bool is_self = false;
        public bool SELF
        {
            get { return is_self; }
            set { is_self = value; }
        }

        private int requested_by = 0;
        public int REQUESTEDBY
        {
            get { return requested_by; }
            set { requested_by = value; }
        }

        private int payment_by_id = 0;
        public int PAYMENTBYID
        {
            get { return payment_by_id; }
            set { payment_by_id = value; }
        }
        /// <summary>
        /// Only GetPaymentReport reads this field. GetPaymentinfoByID takes its own payment_type
        /// argument, which hides it.
        /// </summary>
        private int payment_type = 0;
        public int PAYMENTTYPE
        {
            get { return payment_type; }
            set { payment_type = value; }
        }

        private int invitation_type;


        public int INVITATION_TYPE
        {
            get { return invitation_type; }
            set { invitation_type = value; }
        }


        string link = "";
        public string LINK
        {
            get { return link; }
            set { link = value; }
        }

        string Password;
        public string PASSWORD
        {
            get { return Password; }
            set { Password = value; }
        }

        private string usercomment = "";
        public string USERCOMMENT
        {
            get { return usercomment; }
            set { usercomment = value; }
        }

        private string newemail = "";
        public string NEWEMAIL
        {
            get { return newemail; }
            set { newemail = value; }
        }

        private string transaction_id = "";
        public string TRANSACTIONID
        {
            get { return transaction_id; }
            set { transaction_id = value; }
        }

        private int event_id = 0;
        public int EVENTID
        {
            get { return event_id; }
            set { event_id = value; }
        }
        private int selected_year = 0;
        public int SELECTEDYEAR
        {
            get { return selected_year; }
            set { selected_year = value; }
        }
        
        
        /// <summary>
        /// InsertNewRSVP, InsertNewDonation and InsertQans set this to the exception message. No
        /// method clears it, so after a later success it may still hold an earlier failure's text.
        /// InsertQans does not rethrow, so for that method this field is the only sign of failure.
        /// </summary>
        private string ErrorMessage = "";
        public string ERRORMESSAGE
        {
            get { return ErrorMessage; }
            set { ErrorMessage = value; }
        }

        decimal donationAmount = 0;
        public decimal DONATIONAMOUNT
        {
            get { return donationAmount; }
            set { donationAmount = value; }
        }
        /// <summary>
        /// Every data method calls this to build a new SqlConnection, so the "sqlconn" appSettings
        /// entry is read on each call. If that key is absent, the indexer returns null and the
        /// ToString call throws NullReferenceException.
        /// </summary>
        public string GetConnectionString()
        {
            Encryption c2 = new Encryption();
            string enc = c2.Encrypt("user@example.com", true);
            string dec = c2.Decrypt(enc, true);
            return ConfigurationManager.AppSettings["sqlconn"].ToString();
        }

      
        /// <summary>
        /// Filters by NAME and EVENTID together. Both are sent even at their defaults of "" and 0,
        /// and what those match is up to the procedure.
        /// </summary>
        public DataTable SearchMember()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("searchMember", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@name", this.name);
            cmd.Parameters.AddWithValue("@event", this.event_id); 
            // Opening the connection before Fill decides when it closes. SqlDataAdapter.Fill
            // leaves a connection it finds open still open, so the explicit Close afterwards
            // releases it. A closed connection would be opened and closed by Fill itself.
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close(); 
            return dt;
        }
        /// <summary>
        /// Looks up by MEMBER_ID only and ignores NAME.
        /// </summary>
        public DataTable SearchMemberByNumber()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.searchMemberByNumber", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@memberid", this.member_id); 
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close(); 
            return dt;
        }


        /// <summary>
        /// Sends no parameters, so no property needs to be set before the call.
        /// </summary>
        public DataTable GetAllMemberUpdateRequest()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.GetUpdateRequest", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }

        /// <summary>
        /// Sends only NAME, unlike SearchMember, which also sends EVENTID.
        /// </summary>
        public DataTable SearchMemberForTransactionHistory()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("searchMember_TransactionHistory", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@name", this.name); 
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }

        #region

        /// <summary>
        /// Both arguments default to "", so a caller can pass only the user name or only the email
        /// (by name, as emailid:), and the other goes as an empty string. No instance fields are
        /// read here.
        /// </summary>
        public DataTable GetMemberInfoToResetPassword(string userid = "", string emailid = "")
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getMemberInfoToResetPassword", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@username", userid);
            cmd.Parameters.AddWithValue("@emailid", emailid); 
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }
        #endregion
        public DataTable GetEmailList()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getEmillist", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }
        public DataTable GetEventsList()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getAllEvents", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }
        /// <summary>
        /// Combines the two arguments with four fields: NAME, SELECTEDYEAR, EVENTID and
        /// INVITATION_TYPE, which must be set before calling. paidbyother is converted to an int 1
        /// or 0, while ispaid stays a bool that AddWithValue types as bit, so the procedure
        /// receives an int and a bit.
        /// </summary>
        public DataTable GetRSVPReport(bool paidbyother,bool ispaid)
        { 
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getRSVPReportSP", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@name", this.name);
            cmd.Parameters.AddWithValue("@paidbyother", paidbyother ? 1 : 0);
            cmd.Parameters.AddWithValue("@year", this.selected_year);
            cmd.Parameters.AddWithValue("@event_id", this.event_id);
            cmd.Parameters.AddWithValue("@isPaid", ispaid);
            cmd.Parameters.AddWithValue("@rsvp_type", this.invitation_type); 
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }
        /// <summary>
        /// Takes the same inputs as GetRSVPReport except that it sends PAYMENTTYPE instead of
        /// EVENTID. It masks the card numbers in the returned rows before handing them back.
        /// </summary>
        public DataTable GetPaymentReport(bool paidbyother,bool ispaid)
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getPaymentReport", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@name", this.name);
            cmd.Parameters.AddWithValue("@paidbyother", paidbyother ? 1 : 0);
            cmd.Parameters.AddWithValue("@payment_type", this.payment_type);
            cmd.Parameters.AddWithValue("@year", this.selected_year);
            cmd.Parameters.AddWithValue("@isPaid", ispaid);
            cmd.Parameters.AddWithValue("@rsvp_type", this.invitation_type); 
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();

            // Masking happens in the in-memory DataTable after the connection is closed, and
            // nothing writes the table back to the database. An empty result skips the loop. The
            // result must contain a CardNumber column, or the row indexer throws
            // ArgumentException.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["CardNumber"].ToString().Length>4)
                {
                    // For example, "1234567890123456" becomes "XXXX-XXXX-XXXX-3456". An already
                    // masked "XXXX-XXXX-XXXX-3456" is 19 characters long and maps to itself.
                    // DBNull, whose ToString is "", and values of four characters or fewer such as
                    // "3456" fail the length test and stay as they are.
                    dt.Rows[i]["CardNumber"] = "XXXX-XXXX-XXXX-" + dt.Rows[i]["CardNumber"].ToString().Substring(dt.Rows[i]["CardNumber"].ToString().Length - 4, 4).ToString();
                }
            }
            return dt;
        }

        public DataTable GetAllMember()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getAllMember", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }
        public DataTable GetAllMemberWithEventLink()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getAllMemberEventLink", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }
        public DataTable GetAllTransactions()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getAllTransactions", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }
        /// <summary>
        /// Sends EMAIL and REFNO together. How a value left at "" is treated is up to the
        /// procedure.
        /// </summary>
        public DataTable GetMemberinfoByEmailOrRef()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getMemberinfoForRSVP", conn);
            cmd.CommandType = CommandType.StoredProcedure; 

            cmd.Parameters.AddWithValue("@email", this.email);
            cmd.Parameters.AddWithValue("@refno", this.refno); 

            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }

        public DataTable GetPaymentinfoByID(int payment_type)
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getPaymentInfoByID", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@id", this.member_id);
            cmd.Parameters.AddWithValue("@payment_type", payment_type);
            
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }

        public DataTable GetMemberinfoByID()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getMemberInfoByID", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@id", this.member_id); 

            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }
        public DataTable GetMemberinfoByRefID()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getPaymentInfoByRefID", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@Refid", this.member_id);

            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }
        
        #region
        public String GetNewRSVPID1()
        {
            String rsvpId;
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getNewRSVPID", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@member_id", this.member_id); 
            

            // The 0 only gives AddWithValue a value to infer the parameter's type from, which
            // makes it an int. As an Output parameter it is overwritten by the procedure.
            cmd.Parameters.AddWithValue("@ReferenceNo", 0).Direction = ParameterDirection.Output;


            conn.Open();
            cmd.ExecuteNonQuery();
            conn.Close();
            // Output values are filled in once ExecuteNonQuery returns, so reading after Close
            // works. A NULL output comes back as DBNull, whose ToString is "".
            rsvpId = cmd.Parameters["@ReferenceNo"].Value.ToString();
            return rsvpId;
        }
        #endregion
        /// <summary>
        /// Selects by MEMBER_ID and INVITATION_TYPE.
        /// </summary>
        public DataTable GetDonationDetails()
        {
            #region

            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getDonationDetails", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@member_id", this.member_id);
            cmd.Parameters.AddWithValue("@rsvp_type", this.invitation_type); 
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            conn.Close();
            return dt;
            #endregion
        }
        /// <summary>
        /// Returns a DataSet because Fill adds one table for each result set the procedure returns,
        /// named "Table", "Table1" and so on. Callers pick the tables by position or by those
        /// names.
        /// </summary>
        public DataSet GetRSVPDetails()
        {
            #region

            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getRSVPDetails", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@member_id", this.member_id);
            cmd.Parameters.AddWithValue("@rsvp_type", this.invitation_type); 
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            DataSet ds = new DataSet();
            sda.Fill(ds);
            conn.Close();
            return ds;
            #endregion
        }

        /// <summary>
        /// Reads REFERANCENO, so calling this right after InsertNewRSVP or InsertNewDonation on the
        /// same instance fetches the record whose id that insert just wrote back.
        /// </summary>
        public DataTable GetTransactionDetails()
        {
            #region

            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getTransactionDetails", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@rsvpid", this.REFERANCENO); 
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            conn.Close();
            return dt;
            #endregion
        }

        /// <summary>
        /// Returns a DataSet for the same reason as GetRSVPDetails, filtered by MEMBER_ID only and
        /// not by INVITATION_TYPE.
        /// </summary>
        public DataSet GetLinkinfoByMemberID()
        {
            #region
           
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getLinkByMemberID", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@member_id", this.member_id);
             
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            DataSet ds = new DataSet();
            sda.Fill(ds);
            conn.Close();

            return ds;
            #endregion
        }

        public void InsertNewRSVP(int type)
        {
            #region
            
            SqlConnection conn = new  SqlConnection(GetConnectionString());
            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("dbo.insertMemberinfoForRSVP", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                // @member_id comes from PAYMENTFOR and @payment_by from PAYMENTBYID. MEMBER_ID is
                // not sent by this insert.
                cmd.Parameters.AddWithValue("@member_id", this.PAYMENTFOR);
                cmd.Parameters.AddWithValue("@veg_child", veg_child);
                cmd.Parameters.AddWithValue("@nonveg_child", nonveg_child);
                cmd.Parameters.AddWithValue("@nonveg_adult", nonveg_adult);
                cmd.Parameters.AddWithValue("@veg_adult", veg_adult);
                cmd.Parameters.AddWithValue("@totalamount", paymentamount);

                cmd.Parameters.AddWithValue("@payment_by", payment_by_id);
                
                // Only the last four characters leave this method, so "1234567890123456" is sent
                // as "XXXX-XXXX-XXXX-3456". A shorter value is appended whole: "12" becomes
                // "XXXX-XXXX-XXXX-12" and "" becomes "XXXX-XXXX-XXXX-".
                cmd.Parameters.AddWithValue("@card_no", "XXXX-XXXX-XXXX-" + (cardnumber.Length >= 4 ? cardnumber.Substring(cardnumber.Length - 4, 4) : cardnumber));
                // The status is the literal "Success" and does not depend on any field.
                cmd.Parameters.AddWithValue("@tx_status", "Success");
                cmd.Parameters.AddWithValue("@newemail", newemail); 
                cmd.Parameters.AddWithValue("@is_self", this.is_self);
                cmd.Parameters.AddWithValue("@jokes", joke);
                cmd.Parameters.AddWithValue("@dance", dance);
                cmd.Parameters.AddWithValue("@other", other);
                cmd.Parameters.AddWithValue("@group_details", groupdetails);
                cmd.Parameters.AddWithValue("@nameoncard", nameoncard);
                cmd.Parameters.AddWithValue("@ReferanceNo", referanceNo);
                cmd.Parameters.AddWithValue("@requested_by", requested_by);
                cmd.Parameters.AddWithValue("@rsvp_type", type);
                cmd.Parameters.AddWithValue("@comments", usercomment); 
                cmd.Parameters.AddWithValue("@transactionid", transaction_id);
                cmd.Parameters.AddWithValue("@donationAmount", donationAmount);

                // InputOutput lets the procedure read the current referanceNo and return a new
                // one, which then overwrites the field. A NULL return comes back as DBNull, and
                // its ToString "" leaves REFERANCENO empty.
                cmd.Parameters.AddWithValue("@rsvp_id", referanceNo).Direction = ParameterDirection.InputOutput;
                 
                cmd.ExecuteNonQuery();
                referanceNo = cmd.Parameters["@rsvp_id"].Value.ToString();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message.ToString();
                throw;
            }
            finally
            {
                conn.Close();
            }
            #endregion
        }

        /// <summary>
        /// Returns true when the procedure runs without raising an exception. It returns false on
        /// any exception, which is discarded without setting ERRORMESSAGE. True does not show that
        /// a row for MEMBER_ID existed, because the ExecuteNonQuery row count is not checked.
        /// </summary>
        public bool UpdateMemberPassword(string password)
        {
            #region
            
            try
            { 
                SqlConnection conn = new SqlConnection(GetConnectionString());
                SqlCommand cmd = new SqlCommand("dbo.updateUserPassword", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@memberid", member_id);
                cmd.Parameters.AddWithValue("@newpassword", password);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
            #endregion
        }

        public bool InsertMemberRequest(string phonenum, string street, string city, string zip, string state, string aptno, string comments)
        {
            #region
            
            try
            {
                SqlConnection conn = new SqlConnection(GetConnectionString());
                SqlCommand cmd = new SqlCommand("dbo.AddNewMember_request", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@fname", name);
                cmd.Parameters.AddWithValue("@fname2", "");
                cmd.Parameters.AddWithValue("@lname", "");
                cmd.Parameters.AddWithValue("@email", email);
                cmd.Parameters.AddWithValue("@phonenum", phonenum);
                cmd.Parameters.AddWithValue("@address1", street);
                cmd.Parameters.AddWithValue("@address2", city);
                cmd.Parameters.AddWithValue("@zip", zip);
                cmd.Parameters.AddWithValue("@state", state);
                cmd.Parameters.AddWithValue("@aptno", aptno);
                cmd.Parameters.AddWithValue("@comments", comments);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
            #endregion
        }

        /// <summary>
        /// Has the same true/false result as UpdateMemberPassword. The comments and the isActive
        /// bit are sent for MEMBER_ID.
        /// </summary>
        public bool UpdateMemberComments(string comments,bool isActive)
        {
            #region
            
            try
            {
                SqlConnection conn = new SqlConnection(GetConnectionString());
                SqlCommand cmd = new SqlCommand("dbo.updateUserComments", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@memberid", member_id);
                cmd.Parameters.AddWithValue("@comments", comments);
                cmd.Parameters.AddWithValue("@isActive", isActive);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
            #endregion
        }

        public void InsertNewDonation()
        {
            #region
            
            SqlConnection conn = new SqlConnection(GetConnectionString());
            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("dbo.insertMemberinfoForDonation", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@member_id", this.PAYMENTFOR);  
                cmd.Parameters.AddWithValue("@totalamount", paymentamount); 
                cmd.Parameters.AddWithValue("@payment_by", this.member_id); 

                cmd.Parameters.AddWithValue("@card_no", "XXXX-XXXX-XXXX-" + (cardnumber.Length >= 4 ? cardnumber.Substring(cardnumber.Length - 4, 4) : cardnumber));
                cmd.Parameters.AddWithValue("@tx_status", "Success");
                cmd.Parameters.AddWithValue("@is_self", is_self);

                cmd.Parameters.AddWithValue("@nameoncard", nameoncard);
                cmd.Parameters.AddWithValue("@ReferanceNo", referanceNo);
                cmd.Parameters.AddWithValue("@requested_by", requested_by);
                // The comment text is sent as @usercomment here but as @comments in InsertNewRSVP.
                cmd.Parameters.AddWithValue("@usercomment", usercomment);
                cmd.Parameters.AddWithValue("@newemail", newemail);

                cmd.Parameters.AddWithValue("@transactionid", transaction_id);
                cmd.Parameters.AddWithValue("@rsvp_type", 2);
                
                cmd.Parameters.AddWithValue("@rsvp_id", referanceNo).Direction = ParameterDirection.InputOutput; 
                cmd.ExecuteNonQuery();
                referanceNo = cmd.Parameters["@rsvp_id"].Value.ToString();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message.ToString();
                throw;
            }
            finally
            {
                conn.Close();
            }
            #endregion
        }
         
        /// <summary>
        /// Stores the answer to question qid for MEMBER_ID within EVENTID as three separate flags,
        /// and this code does not require exactly one of them to be true. Unlike the other inserts
        /// it does not rethrow, so the caller carries on and a failure shows only in ERRORMESSAGE.
        /// </summary>
        public void InsertQans(int qid, bool yes, bool no,bool notans)
        {
            #region
             
            SqlConnection conn = new SqlConnection(GetConnectionString());
            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("dbo.insertQans", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@member_id", this.member_id);
                cmd.Parameters.AddWithValue("@qid", qid);
                cmd.Parameters.AddWithValue("@yes", yes);
                cmd.Parameters.AddWithValue("@a_no", no);
                cmd.Parameters.AddWithValue("@not_ans", notans);
                cmd.Parameters.AddWithValue("@event_id", this.event_id); 
                cmd.ExecuteNonQuery(); 
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message.ToString();
            }
            finally
            {
                conn.Close();
            }
            #endregion

        }

        public int InsertNewLink()
        {
            #region
           
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.insertLinkforInvitation", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@member_id", this.member_id);
            cmd.Parameters.AddWithValue("@link", this.link);
            cmd.Parameters.AddWithValue("@rsvp_type", this.invitation_type);
            // typeof(int) binds to the SqlParameter(string, object) constructor as a value, and
            // the initializer then sets Value to 0, so the parameter's type is inferred from that
            // int. Because the Direction is Output, the procedure's result overwrites the 0.
            SqlParameter outputIdParam = new SqlParameter("@rsvp_id", typeof(int))
            {
                Direction = ParameterDirection.Output,
                Value = 0
            };
            cmd.Parameters.Add(outputIdParam);
            conn.Open();
            cmd.ExecuteNonQuery();
            // The output is read before Close. A NULL output becomes DBNull, whose ToString of ""
            // makes Convert.ToInt32 throw FormatException.
            int rsvpid = Convert.ToInt32(cmd.Parameters["@rsvp_id"].Value.ToString());
            conn.Close();
            return rsvpid;
            #endregion
        }
        /// <summary>
        /// Sends the same three fields as InsertNewLink, plus rsvpid as a plain input that
        /// identifies the row to change. Pass the value InsertNewLink returned.
        /// </summary>
        public void UpdateLink(int rsvpid)
        {
            #region
            
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.UpdateLinkforInvitation", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@member_id", this.member_id);
            cmd.Parameters.AddWithValue("@link", this.link);
            cmd.Parameters.AddWithValue("@rsvp_type", this.invitation_type);
            SqlParameter outputIdParam = new SqlParameter("@rsvp_id", typeof(int))
            {
                Direction = ParameterDirection.Input,
                Value = rsvpid
            };
            cmd.Parameters.Add(outputIdParam);
            conn.Open();
            cmd.ExecuteNonQuery(); 
            conn.Close(); 
            #endregion
        }

        /// <summary>
        /// Sends the two flags for MEMBER_ID as bit parameters.
        /// </summary>
        public void UpdateEmailProcessing(bool is_inbox,bool is_spam)
        {
            #region
            
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.UpdateEmailVerification", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@member_id", this.member_id);
            cmd.Parameters.AddWithValue("@is_inbox", is_inbox);
            cmd.Parameters.AddWithValue("@is_spam", is_spam);
            conn.Open();
            cmd.ExecuteNonQuery();
            conn.Close();
            #endregion
        }
        public void UpdateMemberActiveStatus(int member_id,bool is_active)
        {
            #region

            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.UpdateUserActiveStatus", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@member_id", member_id);
            cmd.Parameters.AddWithValue("@is_valid", is_active);
            conn.Open();
            cmd.ExecuteNonQuery();
            conn.Close();
            #endregion
        }
        public DataTable GetEmailVerificationReport()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getEmailVerificationReport", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }
        public DataTable GetAllTransactionsByMember_Id()
        {
            DataTable dt = new DataTable();
            SqlConnection conn = new SqlConnection(GetConnectionString());
            SqlCommand cmd = new SqlCommand("dbo.getAllTransactions_MemberID", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@memberId", this.member_id);
            conn.Open();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            sda.Fill(dt);
            conn.Close();
            return dt;
        }
       
    }
}
