-- graph.sdf: calc_table holds the one row every point is selected from; functionsTbl lists the
-- functions the function panel offers (shown, and written into the formula; ^ separates arguments).
CREATE TABLE calc_table (id int);
INSERT INTO calc_table VALUES (1);
CREATE TABLE functionsTbl (funcToShow nvarchar(20), funcToWrite nvarchar(20));
INSERT INTO functionsTbl VALUES ('abs', 'ABS(');
INSERT INTO functionsTbl VALUES ('sin', 'sin(');
INSERT INTO functionsTbl VALUES ('cos', 'cos(');
INSERT INTO functionsTbl VALUES ('tg', 'tan(');
INSERT INTO functionsTbl VALUES ('cotg', 'cot(');
INSERT INTO functionsTbl VALUES ('arcsin', 'asin(');
INSERT INTO functionsTbl VALUES ('arccos', 'acos(');
INSERT INTO functionsTbl VALUES ('arctg', 'atan(');
INSERT INTO functionsTbl VALUES ('ln', 'log(');
INSERT INTO functionsTbl VALUES ('log', 'log10(');
INSERT INTO functionsTbl VALUES ('sqrt', 'sqrt(');
INSERT INTO functionsTbl VALUES ('x^y', 'power(');
INSERT INTO functionsTbl VALUES ('pi', 'pi()');
