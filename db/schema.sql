-- MariaDB schema for the society events site: tables and the stored procedures Logic.connection calls.

CREATE TABLE memberinfo (
  id INT AUTO_INCREMENT PRIMARY KEY,
  fname VARCHAR(100) NOT NULL DEFAULT '',
  fname2 VARCHAR(100) DEFAULT '',
  lname VARCHAR(100) NOT NULL DEFAULT '',
  email VARCHAR(255) DEFAULT '',
  phonenum VARCHAR(50) DEFAULT '',
  address1 VARCHAR(255) DEFAULT '',
  address2 VARCHAR(255) DEFAULT '',
  aptno VARCHAR(50) DEFAULT '',
  zip VARCHAR(20) DEFAULT '',
  state VARCHAR(50) DEFAULT '',
  refno VARCHAR(50) DEFAULT '',
  added_by VARCHAR(100) DEFAULT NULL,
  lastupdated DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
  username VARCHAR(100) DEFAULT NULL,
  upid VARCHAR(255) DEFAULT NULL,
  roleid INT NOT NULL DEFAULT 2,
  comments TEXT DEFAULT NULL,
  is_valid BOOLEAN NOT NULL DEFAULT TRUE,
  is_inbox BOOLEAN NOT NULL DEFAULT FALSE,
  is_spam BOOLEAN NOT NULL DEFAULT FALSE,
  email_verify_id VARCHAR(100) DEFAULT NULL,
  KEY (email), KEY (username), KEY (refno)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE memberinfo_request (
  id INT AUTO_INCREMENT PRIMARY KEY,
  fname VARCHAR(255) NOT NULL DEFAULT '',
  fname2 VARCHAR(100) DEFAULT '',
  lname VARCHAR(100) DEFAULT '',
  email VARCHAR(255) DEFAULT '',
  phonenum VARCHAR(50) DEFAULT '',
  address1 VARCHAR(255) DEFAULT '',
  address2 VARCHAR(255) DEFAULT '',
  zip VARCHAR(20) DEFAULT '',
  state VARCHAR(50) DEFAULT '',
  aptno VARCHAR(50) DEFAULT '',
  comments TEXT DEFAULT NULL,
  added_date DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE eventsinfo (
  id INT AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(100) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

INSERT INTO eventsinfo (id, name) VALUES
  (1, 'Diwali'), (2, 'Donation'), (3, 'Picnic'), (4, 'Navratri'), (20, 'Picnic'), (21, 'Diwali');

CREATE TABLE rsvpdiwali (
  rsvpid INT AUTO_INCREMENT PRIMARY KEY,
  member_id INT NOT NULL,
  rsvp_type INT NOT NULL DEFAULT 0,
  event_id INT NOT NULL DEFAULT 0,
  link VARCHAR(2000) DEFAULT NULL,
  is_valid BOOLEAN NOT NULL DEFAULT TRUE,
  veg_adult INT NOT NULL DEFAULT 0,
  nonveg_adult INT NOT NULL DEFAULT 0,
  veg_child INT NOT NULL DEFAULT 0,
  nonveg_child INT NOT NULL DEFAULT 0,
  totalamount DECIMAL(10,2) NOT NULL DEFAULT 0,
  donation DECIMAL(10,2) NOT NULL DEFAULT 0,
  payment_by INT DEFAULT NULL,
  requested_by INT DEFAULT NULL,
  is_self BOOLEAN NOT NULL DEFAULT FALSE,
  card_no VARCHAR(50) DEFAULT NULL,
  nameoncard VARCHAR(255) DEFAULT NULL,
  tx_status VARCHAR(50) DEFAULT NULL,
  tx_date DATETIME DEFAULT NULL,
  transactionid VARCHAR(100) DEFAULT NULL,
  newemail VARCHAR(255) DEFAULT NULL,
  comments TEXT DEFAULT NULL,
  jokes BOOLEAN NOT NULL DEFAULT FALSE,
  dance BOOLEAN NOT NULL DEFAULT FALSE,
  other TEXT DEFAULT NULL,
  group_details TEXT DEFAULT NULL,
  added_date DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (member_id, rsvp_type)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE qans (
  member_id INT NOT NULL,
  qid INT NOT NULL,
  yes BOOLEAN NOT NULL DEFAULT FALSE,
  a_no BOOLEAN NOT NULL DEFAULT FALSE,
  not_ans BOOLEAN NOT NULL DEFAULT FALSE,
  event_id INT NOT NULL DEFAULT 0,
  PRIMARY KEY (member_id, qid)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DELIMITER //

CREATE PROCEDURE getMemberInfoByID(IN p_id INT)
BEGIN
  SELECT id, CONCAT(fname, IF(IFNULL(fname2, '') <> '', ' and ', ''), IFNULL(fname2, ''), ' ', lname) AS HouseHoldName,
         fname, fname2, lname, email, phonenum, address1, address2, aptno, zip, state, refno, added_by, lastupdated,
         username, roleid, comments, is_valid, is_inbox, is_spam, email_verify_id
  FROM memberinfo WHERE id = p_id;
END //

-- Login: an active member by user name, or by email; an empty argument matches nothing.
CREATE PROCEDURE getMemberInfoToResetPassword(IN p_username VARCHAR(100), IN p_emailid VARCHAR(255))
BEGIN
  SELECT id, upid, roleid, fname, fname2, lname, email, address1, address2, aptno, state, zip, username, refno
  FROM memberinfo
  WHERE is_valid AND ((IFNULL(p_username, '') <> '' AND username = p_username)
                   OR (IFNULL(p_emailid, '') <> '' AND email = p_emailid))
  ORDER BY id;
END //

CREATE PROCEDURE getMemberinfoForRSVP(IN p_email VARCHAR(255), IN p_refno VARCHAR(50))
BEGIN
  SELECT id, CONCAT(fname, IF(IFNULL(fname2, '') <> '', ' and ', ''), IFNULL(fname2, ''), ' ', lname) AS HouseHoldName,
         fname, fname2, lname, email, phonenum, address1, address2, aptno, zip, state, refno, roleid, is_valid
  FROM memberinfo
  WHERE (IFNULL(p_email, '') <> '' AND email = p_email) OR (IFNULL(p_refno, '') <> '' AND refno = p_refno)
  ORDER BY id;
END //

-- Every member, active or not (pages filter on is_valid themselves).
CREATE PROCEDURE getEmillist()
BEGIN
  SELECT CONCAT(fname, IF(IFNULL(fname2, '') <> '', ' and ', ''), IFNULL(fname2, ''), ' ', lname, ' - ', IFNULL(email, '')) AS email_display,
         email, id AS memberid, is_valid
  FROM memberinfo ORDER BY fname, fname2, lname;
END //

CREATE PROCEDURE getAllMember()
BEGIN
  SELECT id, roleid, refno, fname, fname2, lname, email FROM memberinfo WHERE is_valid ORDER BY id;
END //

-- Active members with one row per pending invitation (not yet answered), newest first.
CREATE PROCEDURE getAllMemberEventLink()
BEGIN
  SELECT m.id, m.roleid, m.refno, m.fname, m.fname2, m.lname, m.email, r.link, r.rsvp_type, r.rsvpid
  FROM memberinfo m JOIN rsvpdiwali r ON r.member_id = m.id
  WHERE m.is_valid AND r.is_valid AND r.tx_date IS NULL AND IFNULL(r.link, '') <> ''
  ORDER BY m.id, r.rsvpid DESC;
END //

CREATE PROCEDURE updateUserPassword(IN p_memberid INT, IN p_newpassword VARCHAR(255))
BEGIN
  UPDATE memberinfo SET upid = p_newpassword WHERE id = p_memberid;
END //

CREATE PROCEDURE AddNewMember_request(IN p_fname VARCHAR(255), IN p_fname2 VARCHAR(100), IN p_lname VARCHAR(100),
  IN p_email VARCHAR(255), IN p_phonenum VARCHAR(50), IN p_address1 VARCHAR(255), IN p_address2 VARCHAR(255),
  IN p_zip VARCHAR(20), IN p_state VARCHAR(50), IN p_aptno VARCHAR(50), IN p_comments TEXT)
BEGIN
  INSERT INTO memberinfo_request (fname, fname2, lname, email, phonenum, address1, address2, zip, state, aptno, comments)
  VALUES (p_fname, p_fname2, p_lname, p_email, p_phonenum, p_address1, p_address2, p_zip, p_state, p_aptno, p_comments);
END //

CREATE PROCEDURE GetUpdateRequest()
BEGIN
  SELECT id, fname, fname2, lname, email, phonenum, address1, address2, aptno, zip, state, comments, added_date
  FROM memberinfo_request ORDER BY id DESC;
END //

CREATE PROCEDURE getAllEvents()
BEGIN
  SELECT id, name FROM eventsinfo ORDER BY id;
END //

-- A new invitation row; its id is the reference number (rsvpdetails) in the link. event_id = the invitation type.
-- It holds no link until UpdateLinkforInvitation writes the real one, so a row BL abandons (its id's cipher
-- holds '+') is never listed as pending; p_link is not stored.
CREATE PROCEDURE insertLinkforInvitation(IN p_member_id INT, IN p_link VARCHAR(2000), IN p_rsvp_type INT, OUT p_rsvp_id INT)
BEGIN
  INSERT INTO rsvpdiwali (member_id, rsvp_type, event_id, is_valid, added_date)
  VALUES (p_member_id, p_rsvp_type, p_rsvp_type, TRUE, NOW());
  SET p_rsvp_id = LAST_INSERT_ID();
END //

CREATE PROCEDURE UpdateLinkforInvitation(IN p_member_id INT, IN p_link VARCHAR(2000), IN p_rsvp_type INT, IN p_rsvp_id INT)
BEGIN
  UPDATE rsvpdiwali SET link = p_link, rsvp_type = p_rsvp_type, event_id = p_rsvp_type
  WHERE rsvpid = p_rsvp_id AND member_id = p_member_id;
END //

-- A new reference number: a new, empty rsvpdiwali row for the member.
CREATE PROCEDURE getNewRSVPID(IN p_member_id INT, OUT p_ReferenceNo INT)
BEGIN
  INSERT INTO rsvpdiwali (member_id, added_date) VALUES (p_member_id, NOW());
  SET p_ReferenceNo = LAST_INSERT_ID();
END //

-- The invitation row p_rsvp_id to record an answer on: itself while unanswered, else a new row for the same invitation.
CREATE PROCEDURE openInvitationRow(IN p_member_id INT, IN p_rsvp_type INT, INOUT p_rsvp_id INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM rsvpdiwali WHERE rsvpid = p_rsvp_id AND is_valid AND tx_date IS NULL) THEN
    INSERT INTO rsvpdiwali (member_id, rsvp_type, event_id, link, added_date)
    SELECT COALESCE(MAX(member_id), p_member_id), COALESCE(MAX(rsvp_type), p_rsvp_type),
           COALESCE(MAX(event_id), p_rsvp_type), MAX(link), NOW()
    FROM rsvpdiwali WHERE rsvpid = p_rsvp_id;
    SET p_rsvp_id = LAST_INSERT_ID();
  END IF;
END //

-- Records the RSVP on invitation p_rsvp_id while it is pending (tx_date NULL); once it has been answered, a new
-- row for the same invitation (or, for an unknown id, a new row of p_rsvp_type for p_member_id) takes the answer,
-- so earlier payments are kept. The answer is recorded under the type its page passes (p_rsvp_type, also the
-- event_id), which the pages and reports read it by. p_rsvp_id returns the row written. p_ReferanceNo (same value) is not used.
CREATE PROCEDURE insertMemberinfoForRSVP(IN p_member_id INT, IN p_veg_child INT, IN p_nonveg_child INT,
  IN p_nonveg_adult INT, IN p_veg_adult INT, IN p_totalamount DECIMAL(10,2), IN p_payment_by INT,
  IN p_card_no VARCHAR(50), IN p_tx_status VARCHAR(50), IN p_newemail VARCHAR(255), IN p_is_self BOOLEAN,
  IN p_jokes BOOLEAN, IN p_dance BOOLEAN, IN p_other TEXT, IN p_group_details TEXT, IN p_nameoncard VARCHAR(255),
  IN p_ReferanceNo VARCHAR(50), IN p_requested_by INT, IN p_rsvp_type INT, IN p_comments TEXT,
  IN p_transactionid VARCHAR(100), IN p_donationAmount DECIMAL(10,2), INOUT p_rsvp_id INT)
BEGIN
  CALL openInvitationRow(p_member_id, p_rsvp_type, p_rsvp_id);
  UPDATE rsvpdiwali
  SET rsvp_type = p_rsvp_type, event_id = p_rsvp_type,
      veg_child = p_veg_child, nonveg_child = p_nonveg_child, veg_adult = p_veg_adult, nonveg_adult = p_nonveg_adult,
      totalamount = IFNULL(p_totalamount, 0), donation = IFNULL(p_donationAmount, 0), payment_by = p_payment_by,
      requested_by = p_requested_by, is_self = IFNULL(p_is_self, FALSE), card_no = p_card_no, nameoncard = p_nameoncard,
      tx_status = p_tx_status, tx_date = NOW(), transactionid = p_transactionid, newemail = p_newemail,
      comments = p_comments, jokes = IFNULL(p_jokes, FALSE), dance = IFNULL(p_dance, FALSE), other = p_other,
      group_details = p_group_details
  WHERE rsvpid = p_rsvp_id;
END //

-- As insertMemberinfoForRSVP, for a donation: the whole amount is the donation.
CREATE PROCEDURE insertMemberinfoForDonation(IN p_member_id INT, IN p_totalamount DECIMAL(10,2), IN p_payment_by INT,
  IN p_card_no VARCHAR(50), IN p_tx_status VARCHAR(50), IN p_is_self BOOLEAN, IN p_nameoncard VARCHAR(255),
  IN p_ReferanceNo VARCHAR(50), IN p_requested_by INT, IN p_usercomment TEXT, IN p_newemail VARCHAR(255),
  IN p_transactionid VARCHAR(100), IN p_rsvp_type INT, INOUT p_rsvp_id INT)
BEGIN
  CALL openInvitationRow(p_member_id, p_rsvp_type, p_rsvp_id);
  UPDATE rsvpdiwali
  SET rsvp_type = p_rsvp_type, event_id = p_rsvp_type,
      totalamount = IFNULL(p_totalamount, 0), donation = IFNULL(p_totalamount, 0), payment_by = p_payment_by,
      requested_by = p_requested_by, is_self = IFNULL(p_is_self, FALSE), card_no = p_card_no, nameoncard = p_nameoncard,
      tx_status = p_tx_status, tx_date = NOW(), transactionid = p_transactionid, newemail = p_newemail,
      comments = p_usercomment
  WHERE rsvpid = p_rsvp_id;
END //

-- Two result sets: 0 = the member's pending invitations (valid, not yet answered), oldest first, so the pages' loops end on the newest;
-- 1 = the member's latest invitation link (NotAuthorizedM's Home button).
CREATE PROCEDURE getLinkByMemberID(IN p_member_id INT)
BEGIN
  SELECT rsvpid, rsvp_type, event_id, link FROM rsvpdiwali
  WHERE member_id = p_member_id AND is_valid AND tx_date IS NULL AND IFNULL(link, '') <> ''
  ORDER BY rsvpid;
  SELECT rsvpid, rsvp_type, link FROM rsvpdiwali
  WHERE member_id = p_member_id AND is_valid AND IFNULL(link, '') <> ''
  ORDER BY rsvpid DESC LIMIT 1;
END //

-- One row only when the member has a valid invitation of that type: amount = total paid, donation = total donated.
CREATE PROCEDURE getDonationDetails(IN p_member_id INT, IN p_rsvp_type INT)
BEGIN
  SELECT member_id, SUM(IF(tx_date IS NULL, 0, totalamount)) AS amount, SUM(IF(tx_date IS NULL, 0, donation)) AS donation
  FROM rsvpdiwali WHERE member_id = p_member_id AND rsvp_type = p_rsvp_type AND is_valid
  GROUP BY member_id;
END //

-- Always one row: the kids and adults answered so far on the member's invitations of that type.
CREATE PROCEDURE getRSVPDetails(IN p_member_id INT, IN p_rsvp_type INT)
BEGIN
  SELECT CAST(IFNULL(SUM(veg_child + nonveg_child), 0) AS SIGNED) AS Kids,
         CAST(IFNULL(SUM(veg_adult + nonveg_adult), 0) AS SIGNED) AS Adults
  FROM rsvpdiwali WHERE member_id = p_member_id AND rsvp_type = p_rsvp_type AND is_valid AND tx_date IS NOT NULL;
END //

CREATE PROCEDURE getTransactionDetails(IN p_rsvpid VARCHAR(50))
BEGIN
  SELECT rsvpid, member_id, rsvp_type, tx_status, tx_date, totalamount, transactionid
  FROM rsvpdiwali WHERE rsvpid = p_rsvpid;
END //

-- One row only when the member has answered an invitation of that type: kids, adults and amount paid in total.
CREATE PROCEDURE getPaymentInfoByID(IN p_id INT, IN p_payment_type INT)
BEGIN
  SELECT member_id, CAST(SUM(veg_child + nonveg_child) AS SIGNED) AS kids, CAST(SUM(veg_adult + nonveg_adult) AS SIGNED) AS adult,
         SUM(totalamount) AS amount
  FROM rsvpdiwali WHERE member_id = p_id AND rsvp_type = p_payment_type AND is_valid AND tx_date IS NOT NULL
  GROUP BY member_id;
END //

-- Answered invitations. Filters (0 or '' = all): name contains p_name; p_paidbyother = paid by another member;
-- p_year = answered in that year or later; event and type; p_isPaid = an amount was paid.
-- color = 'RED' when the member answered the same type more than once within the years shown. Cells 1..7 line up with the page's footer.
CREATE PROCEDURE getRSVPReportSP(IN p_name VARCHAR(100), IN p_paidbyother INT, IN p_year INT, IN p_event_id INT,
  IN p_isPaid INT, IN p_rsvp_type INT)
BEGIN
  SELECT r.rsvpid,
         CONCAT(m.fname, IF(IFNULL(m.fname2, '') <> '', ' and ', ''), IFNULL(m.fname2, ''), ' ', m.lname) AS Name,
         m.email, r.veg_child AS vkids, r.veg_adult AS vAdults, r.nonveg_child AS nvkids, r.nonveg_adult AS nvAdults,
         r.veg_child + r.veg_adult + r.nonveg_child + r.nonveg_adult AS Total,
         IF((SELECT COUNT(*) FROM rsvpdiwali d WHERE d.member_id = r.member_id AND d.rsvp_type = r.rsvp_type
             AND d.is_valid AND d.tx_date IS NOT NULL AND (IFNULL(p_year, 0) = 0 OR YEAR(d.tx_date) >= p_year)) > 1, 'RED', '') AS color,
         r.totalamount, r.donation, r.tx_date, r.rsvp_type, r.event_id,
         CONCAT(p.fname, ' ', p.lname) AS PaidBy, r.comments
  FROM rsvpdiwali r
  JOIN memberinfo m ON m.id = r.member_id
  LEFT JOIN memberinfo p ON p.id = r.payment_by
  WHERE r.is_valid AND r.tx_date IS NOT NULL
    AND (IFNULL(p_name, '') = '' OR m.fname LIKE CONCAT('%', p_name, '%') OR m.fname2 LIKE CONCAT('%', p_name, '%')
         OR m.lname LIKE CONCAT('%', p_name, '%'))
    AND (IFNULL(p_paidbyother, 0) = 0 OR NOT r.is_self)
    AND (IFNULL(p_year, 0) = 0 OR YEAR(r.tx_date) >= p_year)
    AND (IFNULL(p_event_id, 0) = 0 OR r.event_id = p_event_id)
    AND (IFNULL(p_isPaid, 0) = 0 OR r.totalamount > 0)
    AND (IFNULL(p_rsvp_type, 0) = 0 OR r.rsvp_type = p_rsvp_type)
  ORDER BY m.fname, m.fname2, m.lname, r.rsvpid;
END //

-- Same filters, p_payment_type in place of the event (it filters the type too). Amount = RSVP part, donation,
-- tx_amount = the whole charge. Cells 1..7 line up with the page's footer.
CREATE PROCEDURE getPaymentReport(IN p_name VARCHAR(100), IN p_paidbyother INT, IN p_payment_type INT, IN p_year INT,
  IN p_isPaid INT, IN p_rsvp_type INT)
BEGIN
  SELECT r.rsvpid,
         CONCAT(m.fname, IF(IFNULL(m.fname2, '') <> '', ' and ', ''), IFNULL(m.fname2, ''), ' ', m.lname) AS Name,
         r.card_no AS CardNumber, r.veg_child + r.nonveg_child AS kids, r.veg_adult + r.nonveg_adult AS Adults,
         r.totalamount - r.donation AS Amount, r.donation, r.totalamount AS tx_amount,
         r.tx_date, r.tx_status, r.transactionid, r.nameoncard, CONCAT(p.fname, ' ', p.lname) AS PaidBy, r.rsvp_type
  FROM rsvpdiwali r
  JOIN memberinfo m ON m.id = r.member_id
  LEFT JOIN memberinfo p ON p.id = r.payment_by
  WHERE r.is_valid AND r.tx_date IS NOT NULL
    AND (IFNULL(p_name, '') = '' OR m.fname LIKE CONCAT('%', p_name, '%') OR m.fname2 LIKE CONCAT('%', p_name, '%')
         OR m.lname LIKE CONCAT('%', p_name, '%'))
    AND (IFNULL(p_paidbyother, 0) = 0 OR NOT r.is_self)
    AND (IFNULL(p_payment_type, 0) = 0 OR r.rsvp_type = p_payment_type)
    AND (IFNULL(p_year, 0) = 0 OR YEAR(r.tx_date) >= p_year)
    AND (IFNULL(p_isPaid, 0) = 0 OR r.totalamount > 0)
    AND (IFNULL(p_rsvp_type, 0) = 0 OR r.rsvp_type = p_rsvp_type)
  ORDER BY r.tx_date DESC, r.rsvpid DESC;
END //

DELIMITER ;
