-- The standalone (Access) database of e-txt at version 5.0.0: the tables, columns and rows that
-- DatabaseInstall.cs and the VersionUpdaterFor_* classes give, in the column order their updates
-- leave. OledbDataFactory runs it, one statement per ';', when the file at RelativePath is missing.
-- t_rule.f_user_id is read by the program and created here.

create table t_abbreviation(abbreviation_id integer primary key autoincrement, replaceword varchar(255) collate nocase, withword varchar(50) collate nocase);
create table t_action(id integer primary key autoincrement, action varchar(50) collate nocase not null, display_name varchar(255) collate nocase, default_text varchar(255) collate nocase, action_pattern varchar(50) collate nocase, run_at_server bit not null default 0);
create table t_activationkey(activationkey memo collate nocase not null);
create table t_contact(id integer primary key autoincrement, first_name varchar(15) collate nocase, last_name varchar(15) collate nocase, nick_name varchar(15) collate nocase, msisdn varchar(15) collate nocase, email varchar(50) collate nocase, company varchar(50) collate nocase, notes varchar(50) collate nocase, custom_field_1 varchar(15) collate nocase, custom_field_2 varchar(15) collate nocase, custom_field_3 varchar(15) collate nocase, custom_field_4 varchar(15) collate nocase, custom_field_5 varchar(15) collate nocase, created datetime not null default (datetime('now','localtime')), modified datetime not null default (datetime('now','localtime')), deleted bit not null default 0, f_country_id int default 0, optout tinyint default 0, LastUpdateTime timestamp, rbcarrierid int default 0);
create table t_contact_merge_field(id integer primary key autoincrement, name varchar(15) collate nocase not null, is_custom bit not null);
create table t_country(id integer primary key autoincrement, country_name varchar(50) collate nocase, country_code varchar(50) collate nocase, mobile_type varchar(50) collate nocase, action varchar(50) collate nocase, help_text varchar(255) collate nocase, localcheckexpr varchar(100) not null default '', icheckexpr varchar(100) not null default '', replaceexpr varchar(100) not null default '');
create table t_criteria(id integer primary key autoincrement, display_name varchar(50) collate nocase, message_part varchar(50) collate nocase, default_text varchar(50) collate nocase);
create table t_distributiongroup(distributiongroup_id integer primary key autoincrement, parentgroup_id int, group_id int);
create table t_folder(id integer primary key autoincrement, f_folder_type_id int not null, pe_parent_id int default 0, name varchar(100) collate nocase not null, created datetime not null default (datetime('now','localtime')), modified datetime not null default (datetime('now','localtime')), deleted bit not null default 0, LastUpdateTime timestamp);
create table t_folder_type(id int primary key, name varchar(15) collate nocase not null);
create table t_from(from_id integer primary key autoincrement, smsfrom varchar(16) collate nocase, ismobile bit, isdirty bit default 0);
create table t_group(group_id integer primary key autoincrement, parentgroup_id int, groupname varchar(50) collate nocase, deleted bit default 0, created datetime default (datetime('now','localtime')), modified datetime default (datetime('now','localtime')), LastUpdateTime timestamp);
create table t_groupcontacts(groupcontact_id integer primary key autoincrement, group_id int, contact_id int);
create table t_message_mt(id integer primary key autoincrement, f_folder_id int not null, f_message_mt_status_id int, sms_type_id int not null, sms_class tinyint, originator varchar(16) collate nocase not null, content memo collate nocase not null, deliver_after datetime, sent datetime, send_failure_description varchar(255) collate nocase, created datetime not null default (datetime('now','localtime')), modified datetime not null default (datetime('now','localtime')), deleted bit not null default 0, f_sms_direction_id int default 0, server_msg_id int default 0, sender_option varchar(50) collate nocase, messageguid varchar(100) collate nocase default '-1', recepients_name memo collate nocase, LastUpdateTime timestamp, validity_period int default 0, transaction_id int default 0, sendemail tinyint default 0, status_updated_from_server tinyint default 0);
create table t_message_mt_recipient(f_message_mt_id int, f_recipient_id int, f_recipient_type_id int, msg_recip_id integer primary key autoincrement);
create table t_message_mt_status(id int primary key, name varchar(15) collate nocase not null);
create table t_message_mt_template(id integer primary key autoincrement, name varchar(15) collate nocase not null, originator varchar(16) collate nocase not null, content memo collate nocase not null, created datetime not null default (datetime('now','localtime')), modified datetime not null default (datetime('now','localtime')), deleted bit not null default 0, sender_option varchar(50) collate nocase, validity_period int default 0);
create table t_modetails(id integer primary key autoincrement, motype varchar(50) collate nocase, monumber varchar(50) collate nocase, mokeyword varchar(50) collate nocase, lastmomessagedownloaded int default 0, lastmtmessagedownloaded int default 0, requestpending bit default 0, etxtdescription memo collate nocase, status_date datetime);
create table t_morequestpending(id integer primary key autoincrement, requestpending bit);
create table t_mutex(mutexid integer primary key autoincrement, mutex bit, mutexname varchar(100) collate nocase not null, mutexkey varchar(100) collate nocase, message varchar(500) collate nocase, stamp datetime not null default (datetime('now','localtime')));
create table t_preference(preference_id integer primary key autoincrement, preference_name varchar(50) collate nocase, preference_value memo collate nocase, datatype varchar(50) collate nocase);
create table t_recipient_type(id int primary key, name varchar(15) collate nocase not null);
create table t_rule(id int primary key, rule_name varchar(50) collate nocase not null, global_condition varchar(50) collate nocase not null, enabled bit not null, uploaded_to_server varchar(50) collate nocase default 'Not Uploaded', unique_id varchar(255) collate nocase, date_created datetime default (datetime('now','localtime')), f_user_id int);
create table t_rule_action(id integer primary key autoincrement, f_rule_id int not null, f_action_id int not null, action_text memo collate nocase not null);
create table t_rule_criteria(id integer primary key autoincrement, f_rule_id int not null, f_criteria_id int not null default 0, text_to_match memo collate nocase, logic varchar(50) collate nocase, negate_criteria bit);
create table t_signature(signature_id integer primary key autoincrement, signaturenote varchar(50) collate nocase, senderid varchar(15) collate nocase, isappend bit);
create table t_sms_direction(id smallint primary key, direction varchar(50) collate nocase not null);
create table t_transit(transit_id integer primary key autoincrement, table_name varchar(50) collate nocase, data_value memo collate nocase, action_value varchar(50) collate nocase, status_value memo collate nocase);
create table t_timestamp(timestamp_id integer primary key autoincrement, timestamp_name varchar(50) collate nocase, timestamp_value varchar(50) collate nocase);
create table t_version(version_id integer primary key autoincrement, version varchar(50) collate nocase);
create table t_message_mt_delivery_status(id integer primary key autoincrement, f_message_mt_id int, f_contact_id int, f_status_id int);
create table t_importmapheader(id integer primary key autoincrement, importmapname varchar(32) collate nocase, description varchar(100) collate nocase);
create table t_importmapdetail(f_importmapheader_id int, dbfieldname varchar(50) collate nocase, mapfieldname varchar(50) collate nocase);
create table t_notification_summary(id int primary key, brief_description varchar(255) collate nocase);
create table t_optout_criteria(id int primary key, f_notification_summary_id int, status_count int);

insert into t_abbreviation(abbreviation_id,replaceword,withword) values
('1','two','2'),
('2','to','2'),
('3','too','2'),
('4','for','4'),
('5','today','2DA'),
('6','tonite','2NITE'),
('7','forget','4GET'),
('8','as soon as possible','ASAP'),
('9','be','B'),
('10','before','B4 '),
('11','bye-bye','BB '),
('12','boyfriend','BF '),
('13','big kiss','BK'),
('14','be right back','BRB'),
('15','been there, done that','BTDT'),
('16','by the way','BTW'),
('17','see','C'),
('18','sea','C'),
('19','see you later','CUL'),
('20','chat with you later','CWYL '),
('21','does','DUZ'),
('22','doesn''t','DUZNT'),
('23','got to go','G2G '),
('24','girlfriend','GF '),
('25','Great minds think alike','GMTA'),
('26','great','GR8 '),
('27','angry','GRR'),
('28','hope this helps','HTH'),
('29','I see','IC '),
('30','in my humble opinion ','IMHO'),
('31','in my opinion','IMO'),
('32','just kidding','JK'),
('33','late','L8'),
('34','later','L8R'),
('35','laughing out loud','LOL'),
('36','lots of love','LOL'),
('37','empty','MT'),
('38','any','NE'),
('39','anyone','NE1 '),
('40','no one','NO1 '),
('41','energy','NRG'),
('42','no response necessary','NRN'),
('43','oh, I see.','OIC'),
('44','okay','OK'),
('45','over the top','OTT'),
('46','please','PLS '),
('47','people','PPL'),
('48','are','R'),
('49','rolling on the floor laughing','ROFL or ROTFL'),
('50','are you okay','RUOK '),
('51','speak','SPK '),
('52','sorry','SRY'),
('53','thanks','THX'),
('54','talk to you later','TTYL'),
('55','text','TXT'),
('56','you','U'),
('57','your','UR '),
('58','you''re','UR '),
('59','with','W/'),
('60','wait','W8'),
('61','excellent','XLNT'),
('62','why','Y');
insert into t_action(id,action,display_name,default_text,action_pattern,run_at_server) values
('1','STATIC_TEXT','Reply with','Message','','1'),
('4','MOVE_TO_FOLDER','Move it to','specified folder','','0'),
('5','FORWARD_AS_EMAIL','Forward it to','specified email address','','1'),
('6','FORWARD_AS_SMS','Forward it to','specified mobile number','','1'),
('7','OPT_OUT','OPT-OUT the user','','','0');
insert into t_contact_merge_field(id,name,is_custom) values
('1','Time','1'),
('2','Subject','1'),
('3','Location','1'),
('4','Date','1'),
('5','Custom field 1','1'),
('6','First Name','0'),
('7','Last Name','0'),
('8','Nickname','0'),
('9','Mobile Number','0'),
('10','Email Address','0'),
('11','Company','0');
insert into t_country(id,country_name,country_code,mobile_type,action,help_text,localcheckexpr,icheckexpr,replaceexpr) values
('1','International','','','','Enter mobile number in International Format','^[1-9]\d{7,14}$','^[1-9]\d{7,14}$',''),
('2','UK','44','','','Enter mobile number in UK Format 07xxxxxxxxx or 44707xxxxxxxxx','^07\d{9}$','^447\d{9}$','^0'),
('3','USA','1','','','Enter mobile number in US Format xxxxxxxxx or 1xxxxxxxxx','^[123456789]\d{9}$','^1[123456789]\d{9}$',''),
('4','India','91','','','Enter mobile number in Indian Format 9xxxxxxxxx or 919xxxxxxxxx','^9\d{9}$','^919\d{9}$','');
insert into t_criteria(id,display_name,message_part,default_text) values
('1','Where the From line','FROM','contain people'),
('2','Where the Message Body','BODY','starts with specific words'),
('3','If a message comes outside','RECEIVED',' these hours');
insert into t_folder(id,f_folder_type_id,pe_parent_id,name,created,modified,deleted) values
('1','1','0','SMS Messages','2002-11-01 18:44:00','2002-11-01 18:44:00','0'),
('2','2','1','Deleted Items','2002-11-01 18:44:00','2002-11-01 18:44:00','0'),
('3','3','1','Drafts','2002-11-01 18:45:00','2002-11-01 18:45:00','0'),
('4','4','1','Outbox','2002-11-01 18:45:00','2002-11-01 18:45:00','0'),
('5','5','1','Sent Items','2002-11-01 18:45:00','2002-11-01 18:45:00','0'),
('7','7','1','Inbox','2004-03-02 03:30:00','2004-03-02 03:30:00','0'),
('9','8','5','AutoResponse Messages','2004-03-17 11:23:00','2004-03-17 11:23:00','0');
insert into t_folder_type(id,name) values
('1','Root'),
('2','Deleted Items'),
('3','Drafts'),
('4','Outbox'),
('5','Sent Items'),
('6','Custom'),
('7','Inbox'),
('8','AutoResponse');
insert into t_group(group_id,parentgroup_id,groupname,deleted,created,modified) values
('1','0','General Contacts','0','2004-08-27 12:51:00','2004-08-27 12:51:00');
insert into t_message_mt_status(id,name) values
('1','New'),
('2','Draft'),
('3','Ready to Send'),
('4','Sent'),
('5','Sending Failed'),
('6','Read');
insert into t_mutex(mutexid,mutex,mutexname,message,stamp) values
('1','0','SendReceive','','2004-08-27 14:17:00'),
('2','0','MessageRules','','2004-08-27 14:17:00'),
('3','0','BuyCredits','','2004-08-27 14:17:00'),
('4','0','Import','','2004-08-27 14:17:00'),
('5','0','RuleDialog','','2004-08-27 14:17:00'),
('6','0','Preference','','2004-08-27 14:17:00'),
('7','0','SmsViaEmail','','2004-08-27 14:17:00'),
('8','0','MergeField','','2004-08-27 14:17:00');
insert into t_preference(preference_id,preference_name,preference_value,datatype) values
('241','Allow_Msg_160_Char','True','bool'),
('242','Show_Summary_Startup','True','bool'),
('243','Authentication','False','bool'),
('244','Show_Folder_Bar','True','bool'),
('245','Show_Status_Bar','True','bool'),
('246','Show_Folder_List','True','bool'),
('247','Show_Tool_Bar','True','bool'),
('248','Show_preview','True','bool'),
('249','Show_Preview_Beside','False','bool'),
('250','Show_Preview_Header','True','bool'),
('251','Auto_Abbreviation','False','bool'),
('252','Play_Sound_On_New_msg','False','bool'),
('253','Receive_msg_Startup','False','bool'),
('254','Check_After_Minute','3','integer'),
('255','Delete_Msg_From_Server','True','bool'),
('256','proxy_internet',' ','text');
insert into t_recipient_type(id,name) values
('1','Contact'),
('2','Distribution');
insert into t_sms_direction(id,direction) values
('1','MT'),
('2','MO');
insert into t_action(id,action,display_name,default_text,action_pattern,run_at_server) values
('8','REPLY_COUNT','Reply with','Message xxx to first n senders and Message yyy to others','','1'),
('9','UNASSIGN_USER','Remove sender from group as given in the 2nd word of message','','','0'),
('10','URL_TEXT','Reply with message returned by executing specified','URL','','1'),
('12','ADD_TO_GROUP','ADD sender to group (1st word of message is groupname, 2nd word is firstname, 3rd word is lastname)','','','0');
insert into t_criteria(display_name,message_part,default_text) values
('Where the Message Body','BODY','is equal to specified text'),
('If Message comes on','FROM','specified Inbound line');
insert into t_notification_summary(id,brief_description) values
(1,'Delivered to handset'),
(2,'Not delivered during validity period'),
(3,'Queued for delivery at SMSC'),
(4,'Rejected by operator'),
(5,'Sent to discontinued/invalid number'),
(6,'Sent to handset with full SIM'),
(7,'SMSC was not able to send'),
(8,'Sent to user with no credit'),
(9,'No response from Mobile Operator'),
(10,'Waiting for status update');
insert into t_activationkey(activationkey) values('');
insert into t_version(version) values('5.0.0');
