-- measures.sdf: the converter's measures by topic, with their view ticks, and whether the state is
-- saved on exit. Text columns compare regardless of case, as in SQL Server CE.
CREATE TABLE measures_details (cmeasure_name nvarchar(50) COLLATE NOCASE, cmeasure_code nvarchar(10) COLLATE NOCASE, iview int, itopic int);
INSERT INTO measures_details VALUES ('Metre', 'm', 1, 1);
INSERT INTO measures_details VALUES ('Kilometre', 'km', 1, 1);
INSERT INTO measures_details VALUES ('Inch', 'in', 0, 1);
INSERT INTO measures_details VALUES ('Mile', 'mi', 1, 1);
INSERT INTO measures_details VALUES ('Kilogram', 'kg', 1, 2);
INSERT INTO measures_details VALUES ('Gram', 'g', 1, 2);
INSERT INTO measures_details VALUES ('Pound', 'lb', 0, 2);
CREATE TABLE measures_sys (isave int);
INSERT INTO measures_sys VALUES (1);
