-- Time zones for AddCity's combo box, read by position: the Windows time zone index, the
-- offset from UTC in minutes, and the name shown.
create table TimeZones (zoneIndex integer primary key, zoneOffset integer, name text);
insert into TimeZones values (4, -480, '(GMT-08:00) Pacific Time (US & Canada)');
insert into TimeZones values (20, -360, '(GMT-06:00) Central Time (US & Canada)');
insert into TimeZones values (35, -300, '(GMT-05:00) Eastern Time (US & Canada)');
insert into TimeZones values (85, 0, '(GMT) Greenwich Mean Time : Dublin, Edinburgh, Lisbon, London');
insert into TimeZones values (110, 60, '(GMT+01:00) Amsterdam, Berlin, Bern, Rome, Stockholm, Vienna');
insert into TimeZones values (235, 540, '(GMT+09:00) Osaka, Sapporo, Tokyo');
