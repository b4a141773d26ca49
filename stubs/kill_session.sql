-- Stand-in for the Oracle database's KILL_SESSION(sid, serial): ends the PostgreSQL
-- server process whose pid is sid; serial has no PostgreSQL counterpart.
CREATE PROCEDURE KILL_SESSION(sid NUMERIC, serial NUMERIC) LANGUAGE SQL
AS 'SELECT pg_terminate_backend(sid::INTEGER)';
