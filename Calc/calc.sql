-- calc.sdf: calc_table holds the one row every calculation is selected from; constants feeds the
-- Constant menu and the constants dialogs. Text columns compare regardless of case, as in SQL
-- Server CE.
CREATE TABLE calc_table (id int);
INSERT INTO calc_table VALUES (1);
CREATE TABLE constants (ID int, Name nvarchar(5) COLLATE NOCASE, Description nvarchar(50) COLLATE NOCASE, Val nvarchar(20), Measurement nvarchar(20), Selected bit);
INSERT INTO constants VALUES (1, 'c', 'Speed of light in vacuum', '299792458', 'm/s', 1);
INSERT INTO constants VALUES (2, 'g', 'Standard acceleration of gravity', '9.80665', 'm/s2', 1);
INSERT INTO constants VALUES (3, 'G', 'Newtonian constant of gravitation', '6.6743E-11', 'm3/(kg s2)', 0);
INSERT INTO constants VALUES (4, 'h', 'Planck constant', '6.62607015E-34', 'J s', 0);
INSERT INTO constants VALUES (5, 'Na', 'Avogadro constant', '6.02214076E23', '1/mol', 1);
INSERT INTO constants VALUES (6, 'e', 'Elementary charge', '1.602176634E-19', 'C', 0);
INSERT INTO constants VALUES (7, 'k', 'Boltzmann constant', '1.380649E-23', 'J/K', 0);
