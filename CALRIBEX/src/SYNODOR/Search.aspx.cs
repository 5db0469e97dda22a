/*
 * Member search page: the search button looks up members by trimmed name and the selected event,
 * then binds the rows to a grid with two added link columns. Each link carries encrypted,
 * URL-encoded values taken from the row's id, refno and rsvpid, and the event id decides which
 * target page the link points to. When the query string holds all five encrypted parameters, the
 * decrypted num0 becomes the requester. The requester then replaces the row id in num0 and
 * MemberDetails. A requester of "1" also switches event 2 links to the admin donation page. Any
 * exception during the search is shown as the label text in place of a result.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Logic;

namespace SYNODOR
{
    public partial class Search : System.Web.UI.Page
    {
        /// <summary>
        /// Constructs Encryption only to detect a failure. If the constructor throws, the visitor
        /// is redirected to the not-authorized page with result=error; otherwise load does nothing.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
             try
            {
              Encryption enc = new Encryption();
            }
            catch (Exception ex)
            {
                Response.Redirect("~/NotAuthorized.aspx?result=error"); 
            }
        }

        protected void gvResult_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {

                // Search criteria are set as properties before SearchMember is called. The phone
                // criterion is always empty here.
                connection _con = new connection();
                _con.NAME = txtMember.Text.Trim();
                _con.PHONENUM = "";
                // Convert.ToInt32 throws on a non-numeric selected value, and the catch below then
                // shows that exception's message in the label.
                _con.EVENTID = Convert.ToInt32(ddlEventType.SelectedValue);
                DataTable dtMemberSearch = _con.SearchMember();
                Encryption enc = new Encryption();
                // An empty string means no requester. It stays empty unless all five query
                // parameters are present.
                string requestedBy = "";
                // If any one of the five parameters is missing, none is decrypted. Each value is
                // URL-decoded before decryption, and only the decrypted num0 is kept, as
                // requestedBy.
                if (Request.QueryString["req"] != null && Request.QueryString["num"] != null && Request.QueryString["num0"] != null && Request.QueryString["num1"] != null && Request.QueryString["rsvpdetails"] != null)
                {
                    string MemberID = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string num = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string num0 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string num1 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    string rsvpdetails = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                    requestedBy = num0;
                }


                // The empty-result message covers zero rows. Otherwise the count is reported; for
                // example, 3 rows gives "Your search result return 3 results".
                if (dtMemberSearch.Rows.Count == 0)
                {
                    lblSearchResult.Text = "Your name is not in the list, Please contact Ravi Shah or Neha Desai.";
                }
                else
                {
                    lblSearchResult.Text = "Your search result return " + dtMemberSearch.Rows.Count.ToString() + " results";
                }
                if (dtMemberSearch.Rows.Count > 0)
                {
                    // Both columns are added to the returned table itself, only when it has rows,
                    // and are then filled row by row.
                    dtMemberSearch.Columns.Add("link");
                    dtMemberSearch.Columns.Add("MemberDetails");
                    for (int i = 0; i < dtMemberSearch.Rows.Count; i++)
                    {
                        // MemberDetails encrypts the requester when one is set, otherwise the
                        // row's own id. For example, requester "7" gives every row the same
                        // encrypted 7, while with no requester each row gets its own id.
                        dtMemberSearch.Rows[i]["MemberDetails"] = "http://events.example/MemberSearch.aspx?mnum=" + HttpUtility.UrlEncode(enc.Encrypt(!(requestedBy == "") ? requestedBy : dtMemberSearch.Rows[i]["id"].ToString(), true));

                        string rsvpid = dtMemberSearch.Rows[i]["rsvpid"].ToString();
                        // Requester "1" sends event 2 to the admin donation page; the other event
                        // groups build the same URLs in both branches. An event id outside 1, 2,
                        // 3, 4, 5, 12, 20, 21, 33 and 42 leaves the row's link cell unset.
                        if (requestedBy == "1")
                        {
                            if (_con.EVENTID == 2)
                            {
                                // Every link uses the same five parameters: req is the row id, num
                                // the refno, num0 the requester or the row id, num1 the row id
                                // again, and rsvpdetails the rsvpid. Each value is encrypted, then
                                // URL-encoded so the encrypted text survives the query string.
                                dtMemberSearch.Rows[i]["link"] = "http://events.example/donationadmin.aspx?req=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enc.Encrypt(!(requestedBy == "") ? requestedBy : dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enc.Encrypt(rsvpid.ToString(), true));
                            }
                            else if (_con.EVENTID == 3 || _con.EVENTID == 5 ||_con.EVENTID==33 || _con.EVENTID == 20)
                            {
                                dtMemberSearch.Rows[i]["link"] = "http://events.example/rsvppicnic.aspx?req=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enc.Encrypt(!(requestedBy == "") ? requestedBy : dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enc.Encrypt(rsvpid.ToString(), true));
                            }
                            else if (_con.EVENTID == 4 || _con.EVENTID == 42)
                            {
                                dtMemberSearch.Rows[i]["link"] = "http://events.example/navratri.aspx?req=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enc.Encrypt(!(requestedBy == "") ? requestedBy : dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enc.Encrypt(rsvpid.ToString(), true));
                            }
                            else if (_con.EVENTID == 1 || _con.EVENTID==12 || _con.EVENTID == 21)
                            {
                                dtMemberSearch.Rows[i]["link"] = "http://events.example/rsvpdiwali.aspx?req=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enc.Encrypt(!(requestedBy == "") ? requestedBy : dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enc.Encrypt(rsvpid.ToString(), true));
                            }

                        }
                        else
                        {
                            // This branch covers no requester and any requester other than "1". It
                            // uses the same event grouping as above, except that event 2 goes to
                            // the public donation page.
                            if (_con.EVENTID == 2)
                            {
                                dtMemberSearch.Rows[i]["link"] = "http://events.example/donation.aspx?req=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enc.Encrypt(!(requestedBy == "") ? requestedBy : dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enc.Encrypt(rsvpid.ToString(), true));
                            }
                            else if (_con.EVENTID == 3 || _con.EVENTID == 5 || _con.EVENTID == 33 || _con.EVENTID == 20)
                            {
                                dtMemberSearch.Rows[i]["link"] = "http://events.example/rsvppicnic.aspx?req=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enc.Encrypt(!(requestedBy == "") ? requestedBy : dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enc.Encrypt(rsvpid.ToString(), true));
                            }
                            else if (_con.EVENTID == 4 || _con.EVENTID == 42)
                            {
                                dtMemberSearch.Rows[i]["link"] = "http://events.example/navratri.aspx?req=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enc.Encrypt(!(requestedBy == "") ? requestedBy : dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enc.Encrypt(rsvpid.ToString(), true));
                            }
                            else if (_con.EVENTID == 1 || _con.EVENTID == 12 || _con.EVENTID == 21)
                            {
                                dtMemberSearch.Rows[i]["link"] = "http://events.example/rsvpdiwali.aspx?req=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enc.Encrypt(!(requestedBy == "") ? requestedBy : dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enc.Encrypt(dtMemberSearch.Rows[i]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enc.Encrypt(rsvpid.ToString(), true));
                            }

                        }
                    }
                }
                // Binding also runs for zero rows, so a search with no match leaves the grid
                // empty.
                gvResult.DataSource = dtMemberSearch;
                gvResult.DataBind();
            }
            catch (Exception ex)
            {
                // The message covers failures anywhere in the search, including decrypting the
                // query parameters and building the links.
                Exception error = ex.InnerException;
                lblSearchResult.Text = ex.Message;
            }

        }

        protected void gvResult_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
