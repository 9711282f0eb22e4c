-- The weather cities that the editor adds to, edits and deletes from.
create table cities (id integer primary key, cityName text, region text, state text, country text,
	latitude real, longitude real, accuweatherCode text, timezone integer, msid integer);
insert into cities values (1, 'Seattle', '', 'WA', 'United States', 47.61, -122.33, 'NAM|US|WA|SEATTLE', -480, 4);
insert into cities values (2, 'Chicago', '', 'IL', 'United States', 41.88, -87.63, 'NAM|US|IL|CHICAGO', -360, 20);
insert into cities values (3, 'Toronto', '', 'ON', 'Canada', 43.65, -79.38, 'NAM|CA|ON|TORONTO', -300, 35);
insert into cities values (4, 'London', '', '', 'United Kingdom', 51.51, -0.13, 'EUR|UK|UK001|LONDON', 0, 85);
insert into cities values (5, 'Berlin', '', '', 'Germany', 52.52, 13.40, 'EUR|DE|GM003|BERLIN', 60, 110);
